/*
 * Bare view model for an ITagsView; its constructor only passes the view to the base ViewModel.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class TagsViewModel : ViewModel<ITagsView>
    {
        public TagsViewModel(ITagsView view) : base(view) { }
    }
}
