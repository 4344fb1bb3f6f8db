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
    public partial class WebCameraView : DialogWindow, IWebCameraView
    {
        public WebCameraView()
        {
            InitializeComponent();
        }

        public override void FocusFirstControl()
        {
            captureButton.Focus();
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
