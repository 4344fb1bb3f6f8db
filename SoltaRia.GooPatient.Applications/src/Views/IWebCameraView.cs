using System;using System.Waf.Applications;using System.Windows.Media.Imaging;

namespace SoltaRia.GooPatient.Applications.Views
{
    /// <summary>
    /// Dialog that shows the web camera and captures a picture.
    /// </summary>
    public interface IWebCameraView : IWindow
    {
        /// <summary>
        /// The camera's current frame.
        /// </summary>
        BitmapSource CaptureFrame();
    }
}
