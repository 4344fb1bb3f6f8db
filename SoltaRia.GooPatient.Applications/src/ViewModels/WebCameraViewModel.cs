/*
 * Holds the frame captured in the webcam dialog. Image and CaptureImage both raise PropertyChanged
 * when set, so bindings pick up a new frame or a replaced command.
 */
using SoltaRia.GooPatient.Applications.Views;
using System.ComponentModel.Composition;
using System.Windows.Media.Imaging;
using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
    /// <summary>
    /// Dialog model for the webcam window; CaptureImage puts the view's current camera frame into
    /// Image.
    /// </summary>
    public class WebCameraViewModel : WindowViewModel<IWebCameraView>
    {
        private BitmapSource image;
        public BitmapSource Image
        {
            get { return image; }
            set 
            {
                image = value;
                RaisePropertyChanged("Image");
            }
        }

        private DelegateCommand captureImage;
        public DelegateCommand CaptureImage
        {
            get { return captureImage; }
            set 
            {
                captureImage = value;
                RaisePropertyChanged("CaptureImage");
            }
        }

        public WebCameraViewModel(IWebCameraView view)
            : base(view)
        {
            // The command has no CanExecute check, so it is always enabled. Each run replaces
            // Image with whatever frame the view returns.
            CaptureImage = new DelegateCommand(() => Image = ViewCore.CaptureFrame());
        }

        public override bool CanOk()
        {
            // Ok is always enabled, even before any frame has been captured.
            return true;
        }
    }
}
