using System.ComponentModel.Composition;
using System.Windows;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// The main window: the profile list at the start, the open profile's journal otherwise.
    /// Left, Top, Width, Height, Closing, Closed, Show and Close come from Window.
    /// </summary>
    [Export(typeof(IShellView))]
    public partial class ShellWindow : Window, IShellView
    {
        public ShellWindow()
        {
            InitializeComponent();
        }

        public bool IsMaximized
        {
            get { return WindowState == WindowState.Maximized; }
            set { WindowState = value ? WindowState.Maximized : WindowState.Normal; }
        }
    }
}
