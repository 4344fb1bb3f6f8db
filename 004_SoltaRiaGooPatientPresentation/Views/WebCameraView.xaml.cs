using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media.Imaging;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.WebCamera;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Shows the camera's picture and captures one.
    /// </summary>
    [Export(typeof(IWebCameraView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class WebCameraView : Window, IWebCameraView
    {
        public WebCameraView()
        {
            InitializeComponent();
        }

        public void FocusFirstControl()
        {
            captureButton.Focus();
        }

        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            ShowDialog();
        }

        /// <summary>
        /// A frame from the camera stand-in (stubs/WebCamera).
        /// </summary>
        public BitmapSource CaptureFrame()
        {
            return FrameSource.CaptureFrame();
        }
    }
}
