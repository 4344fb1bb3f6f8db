// Replaces System.Waf.Applications.ViewModel<TView> of the WPF Application Framework (WAF):
// a view model that makes itself its view's DataContext.
namespace System.Waf.Applications
{
    public abstract class ViewModel<TView> : DataModel where TView : IView
    {
        private readonly TView view;

        protected ViewModel(TView view)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            this.view = view;
            view.DataContext = this;
        }

        public object View => view;

        protected TView ViewCore => view;
    }
}
