using System.ComponentModel.Composition;
using System.Windows;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Picks a tag, or adds a new one, to insert into a journal record.
    /// </summary>
    [Export(typeof(IInsertTagView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class InsertTagView : DialogWindow, IInsertTagView
    {
        public InsertTagView()
        {
            InitializeComponent();
        }

        public override void FocusFirstControl()
        {
            nameBox.Focus();
        }
    }
}
