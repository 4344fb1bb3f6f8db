/*
 * Exports the Condition dialog as IConditionView; with NonShared, every import gets a fresh window
 * that DialogWindow centres on its owner.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IConditionView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ConditionView : DialogWindow, IConditionView
    {
        public ConditionView()
        {
            InitializeComponent();
        }
    }
}
