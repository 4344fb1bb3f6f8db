// Replaces System.Waf.Applications.Controller of the WPF Application Framework (WAF): a
// controller listens to a source's PropertyChanged without the source keeping it alive.
using System.Collections.Generic;
using System.ComponentModel;

namespace System.Waf.Applications
{
    public abstract class Controller
    {
        // The controller holds its handlers; the source holds them only weakly.
        private readonly List<PropertyChangedEventHandler> handlers = new List<PropertyChangedEventHandler>();

        protected void AddWeakEventListener(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            handlers.Add(handler);
            var weakHandler = new WeakReference<PropertyChangedEventHandler>(handler);
            PropertyChangedEventHandler forward = null;
            forward = (sender, e) =>
            {
                PropertyChangedEventHandler target;
                if (weakHandler.TryGetTarget(out target)) target(sender, e);
                else source.PropertyChanged -= forward;
            };
            source.PropertyChanged += forward;
        }
    }
}
