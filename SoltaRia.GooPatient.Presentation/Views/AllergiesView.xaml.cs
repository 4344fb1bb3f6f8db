/*
 * Exports the Allergies list, a DataListView, as IAllergiesView; with NonShared, every import gets
 * its own instance.
 */
using System.ComponentModel.Composition;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    [Export(typeof(IAllergiesView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AllergiesView : DataListView, IAllergiesView
    {
        public AllergiesView()
        {
            InitializeComponent();
        }
    }
}
