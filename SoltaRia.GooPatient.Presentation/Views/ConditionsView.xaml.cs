/*
 * Exports the Conditions list, a DataListView, as IConditionsView; with NonShared, every import
 * gets its own instance.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IConditionsView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ConditionsView : DataListView, IConditionsView
    {
        public ConditionsView()
        {
            InitializeComponent();
        }
    }
}
