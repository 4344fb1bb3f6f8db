/*
 * Backs the profile edit dialog. Name, sex and Rh fields are read and written directly on the
 * wrapped Profile, and the photo can come from a webcam dialog or an image file and is stored as
 * encoded bytes. OK stays disabled until both full name and profile name are filled. Running it
 * may replace the stored password hash and salt, marks the result and closes the view. ShowDialog
 * blocks on the view and then returns whether OK closed it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SoltaRia.GooPatient.Applications.Controllers;
using SoltaRia.GooPatient.Applications.Helpers;
using SoltaRia.GooPatient.Applications.Properties;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    public class ProfileViewModel : ViewModel<IProfileView>
    {
        /// <summary>
        /// Stays false unless OKHandler runs, so closing the window any other way makes ShowDialog
        /// return false.
        /// </summary>
        private bool dialogResult;
        private readonly DelegateCommand ok;
        private ICommand webCameraImage;
        private ICommand selectImage;
        private ICommand printCommand;

        public ProfileViewModel(IProfileView view, Profile profile)
            : base(view)
        {
            this.Profile = profile;
            ok = new DelegateCommand(OKHandler, CanOK);
            WebCameraImage = new DelegateCommand(WebCameraImageMethod, CanWebCameraImage);
            SelectImage = new DelegateCommand(SelectImageMethod, CanSelectImage);
        }

        public ICommand WebCameraImage
        {
            get { return this.webCameraImage; }
            set
            {
                this.webCameraImage = value;
                RaisePropertyChanged("WebCameraImage");
            }
        }

        public ICommand SelectImage
        {
            get { return this.selectImage; }
            set
            {
                this.selectImage = value;
                RaisePropertyChanged("SelectImage");
            }
        }

        public ICommand PrintProfile
        {
            get { return this.printCommand; }
            set
            {
                this.printCommand = value;
                RaisePropertyChanged("PrintProfile");
            }
        }

        public Profile Profile { get; private set; }

        #region Properties

        /// <summary>
        /// Changing it re-queries OK, whose state depends on this name.
        /// </summary>
        public string ProfileName
        {
            get { return Profile.ProfileName; }
            set
            {
                Profile.ProfileName = value;
                RaisePropertyChanged("ProfileName");
                OK.RaiseCanExecuteChanged();
            }
        }

        public string FullName
        {
            get { return Profile.FullName; }
            set
            {
                Profile.FullName = value;
                RaisePropertyChanged("FullName");

                // When a full name is entered and no profile name exists yet, the first word plus
                // its following space becomes the profile name: "First Last" gives "First ". A
                // single word with no space does not match, so the profile name stays empty.
                if (!string.IsNullOrEmpty(FullName))
                {
                    var rx = new Regex(@"^\w+ ");
                    var match = rx.Match(FullName);
                    if (match.Success && string.IsNullOrEmpty(ProfileName))
                    {
                        ProfileName = match.Value;
                    }
                }

                OK.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Sex true means male and false means female; null makes both Male and Female read false.
        /// Each setter writes Sex directly, so setting Male to false records female.
        /// </summary>
        public bool Male
        {
            get { return Profile.Sex.HasValue && Profile.Sex.Value; }
            set { Profile.Sex = value; }
        }

        public bool Female
        {
            get { return Profile.Sex.HasValue && !Profile.Sex.Value; }
            set { Profile.Sex = !value; }
        }

        /// <summary>
        /// Encoded as 0 for Rh true, 1 for false and -1 when unset. The setter stores true only for
        /// 0; any other value, including -1, stores false rather than clearing it.
        /// </summary>
        public int Rh
        {
            get
            {
                return (Profile.Rh.HasValue) ?
                    ((Profile.Rh.Value) ? 0 : 1)
                    :
                    -1;
            }
            set { Profile.Rh = value == 0; }
        }


        #endregion

        #region Tabs Views

        public object ConditionsView { get; set; }
        public object MedicationsView { get; set; }
        public object ProceduresView { get; set; }
        public object ImmunizationsView { get; set; }
        public object AllergiesView { get; set; }
        public object EmergencysView { get; set; }
        public object InsurencesView { get; set; }

        #endregion

        #region Commads
        private void WebCameraImageMethod()
        {
            var vm = new WebCameraViewModel(ModuleController.Container.GetExportedValue<IWebCameraView>());
            var result = vm.ShowDialog(View);
            // The photo is replaced only when the camera dialog returns true and produced an
            // image, and it is stored as JPEG bytes.
            if (result && vm.Image != null)
            {
                Profile.Image = ImageHelper.ConvertImageToByteArray(vm.Image, ImageFormat.Jpeg);
            }
        }
        private bool CanWebCameraImage()
        {
            return true;
        }
        private void SelectImageMethod()
        {
            var types = new List<FileType>();
            types.Add(new FileType("JPG-JPEG", ".jpg;.jpeg"));
            types.Add(new FileType("PNG - Portable Network Graphics", ".png"));
            var result = ModuleController.Container.GetExportedValue<IFileDialogService>().ShowOpenFileDialog(View, types);
            if (result.IsValid)
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // Decodes at 200 pixels high; with no width given, the width scales to keep the
                // aspect ratio.
                bitmap.DecodePixelHeight = 200;
                bitmap.UriSource = new Uri(result.FileName, UriKind.Absolute);
                bitmap.EndInit();
                // Freezing makes the bitmap immutable and usable from other threads before it is
                // encoded.
                bitmap.Freeze();

                var ext = System.IO.Path.GetExtension(result.FileName).ToLower();
                // Only .jpg and .jpeg are encoded as JPEG; every other extension, in practice .png
                // from the dialog filter, is encoded as PNG.
                var format = ((ext == ".jpg") || (ext == ".jpeg")) ? ImageFormat.Jpeg : ImageFormat.Png;

                Profile.Image = ImageHelper.ConvertImageToByteArray(bitmap, format);
            }
        }
        private bool CanSelectImage()
        {
            return true;
        }
        #endregion

        #region Methode

        public void Focus()
        {
            ViewCore.FocusFirstControl();
        }

        public bool ShowDialog(object owner)
        {
            ViewCore.ShowDialog(owner);
            return dialogResult;
        }

        #endregion

        #region OK
        /// <summary>
        /// The command argument is the dialog's PasswordBox, and its Tag set to true asks for the
        /// password to be updated. An empty password clears the hash and stores a fixed marker as
        /// salt; otherwise Password supplies a new hash and salt. Without that Tag the stored
        /// password is left alone.
        /// </summary>
        private void OKHandler(object pwdBox)
        {
            var pb = pwdBox as PasswordBox;
            if (pb.Tag != null && ((bool)pb.Tag))
            {
                if (string.IsNullOrEmpty(pb.Password))
                {
                    Profile.Password = string.Empty;
                    Profile.Salt = "Not Set";
                }
                else
                {
                    Password pwd = new Password(pb.Password.ToCharArray());
                    Profile.Password = pwd.Hash;
                    Profile.Salt = pwd.Salt;
                }
            }

            dialogResult = true;
            ViewCore.Close();
        }
        /// <summary>
        /// The password box argument is ignored; only the two names decide whether OK is enabled.
        /// </summary>
        private bool CanOK(object pwdBox)
        {
            return !string.IsNullOrEmpty(Profile.FullName) && !string.IsNullOrEmpty(Profile.ProfileName);
        }

        public DelegateCommand OK
        {
            get { return this.ok; }
        }
        #endregion
    }
}
