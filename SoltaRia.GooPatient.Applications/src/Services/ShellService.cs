/*
 * Holds the shell's view object and is exported under both its own type and IShellService. Setting
 * a different reference raises the ShellView change notification; setting the same one raises
 * nothing.
 */
namespace SoltaRia.GooPatient.Applications.Services
{
    using System.ComponentModel.Composition;
    using System.Waf.Applications;

    [Export]
    [Export(typeof(IShellService))]
    public class ShellService : DataModel, IShellService
    {
        private object shellView;

        public object ShellView
        {
            get { return shellView; }
            set
            {
                if (shellView != value)
                {
                    shellView = value;
                    RaisePropertyChanged("ShellView");
                }
            }
        }
    }
}
