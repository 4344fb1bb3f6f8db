// Replaces System.Waf.Applications.ViewModel<TView> of the WPF Application Framework (WAF):
// a view model that makes itself its view's DataContext.
using System.Threading;

namespace System.Waf.Applications
{
    public abstract class ViewModel<TView> : DataModel where TView : IView
    {
        private readonly TView view;

        protected ViewModel(TView view)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            this.view = view;
            // A WPF view reads its bindings as soon as it gets its DataContext, so on the UI
            // thread the view model hands itself over once the derived constructors and the
            // controller that made it are done.
            var ui = SynchronizationContext.Current;
            if (ui != null && ui.GetType().FullName == "System.Windows.Threading.DispatcherSynchronizationContext")
                ui.Post(state => view.DataContext = this, null);
            else
                view.DataContext = this;
        }

        public object View => view;

        protected TView ViewCore => view;
    }
}
