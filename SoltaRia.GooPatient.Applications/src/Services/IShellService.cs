/*
 * Exposes the shell view as an untyped object and raises property change notifications.
 */
using System.ComponentModel;namespace SoltaRia.GooPatient.Applications.Services
{
    public interface IShellService : INotifyPropertyChanged
    {
        object ShellView { get; }
    }
}
