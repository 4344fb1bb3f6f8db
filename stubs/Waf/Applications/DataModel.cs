// Replaces System.Waf.Applications.DataModel of the WPF Application Framework (WAF), which no
// package registry serves: a base class that raises PropertyChanged.
using System.ComponentModel;

namespace System.Waf.Applications
{
    public abstract class DataModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
    }
}
