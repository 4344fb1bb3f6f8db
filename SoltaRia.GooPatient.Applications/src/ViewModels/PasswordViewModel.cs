/*
 * Password prompt for a profile. The view passes its PasswordBox as the command parameter, and OK
 * is enabled only while the box holds text. Pressing OK checks the typed password against the
 * profile's salt and stored password through the Password type. Only a match sets the result and
 * closes the view; a wrong password leaves the dialog open with no message. ShowDialog returns
 * that result once the modal view closes, so closing it any other way yields false.
 */
namespace SoltaRia.GooPatient.Applications.ViewModels
{
    using System.Windows.Controls;
    using System.Waf.Applications;
    using System.Waf.Applications.Services;
    
    using SoltaRia.GooPatient.Applications.Controllers;
    using SoltaRia.GooPatient.Applications.Helpers;
    using SoltaRia.GooPatient.Applications.Services;
    using SoltaRia.GooPatient.Applications.Views;
    using SoltaRia.GooPatient.Domain;

    public class PasswordViewModel : ViewModel<IPasswordView>
    {
        private bool dialogResult;
        private readonly DelegateCommand ok;

        public PasswordViewModel(IPasswordView view, Profile profile)
            : base(view)
        {
            Profile = profile;
            ok = new DelegateCommand(OKHandler, CanOK);
        }

        public Profile Profile { get; private set; }

        public void Focus()
        {
            ViewCore.FocusFirstControl();
        }

        public bool ShowDialog(object owner)
        {
            ViewCore.ShowDialog(owner);
            return dialogResult;
        }

        private void OKHandler(object pwdBox)
        {
            PasswordBox pb = pwdBox as PasswordBox;

            if (!string.IsNullOrEmpty(pb.Password))
            {
                Password p = new Password(Profile.Salt, Profile.Password);

                if (p.Verify(pb.Password.ToCharArray()))
                {
                    this.dialogResult = true;
                    ViewCore.Close();
                }
            }
        }

        private bool CanOK(object pwdBox)
        {
            PasswordBox pb = pwdBox as PasswordBox;

            if (!string.IsNullOrEmpty(pb.Password))
            {
                return true;
            }

            return false;
        }

        public DelegateCommand Ok
        {
            get { return ok; }
        }
    }
}
