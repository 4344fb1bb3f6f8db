using System.ComponentModel.Composition;
using System.Windows.Controls;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// The journal's tags pane; each tag is a button that filters the journal by it.
    /// </summary>
    [Export(typeof(ITagsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TagsView : UserControl, ITagsView
    {
        public TagsView()
        {
            InitializeComponent();
        }
    }
}
