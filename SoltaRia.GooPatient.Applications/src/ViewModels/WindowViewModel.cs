/*
 * Base for dialog view models. It wraps a window view, offers an OK command that is always
 * enabled, and reports whether OK closed the dialog.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;

using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
	public abstract class WindowViewModel<TView> : ViewModel<TView> where TView : IWindow
	{
		/// <summary>
		/// Set to true only in OkHandler.
		/// </summary>
		protected bool DialogResult;
		protected DelegateCommand ok;

		protected WindowViewModel(TView view)
			: base(view)
		{
			this.ok = new DelegateCommand(OkHandler, CanOk);
		}

		public DelegateCommand Ok
		{
			get { return ok; }
		}

		public virtual void Focus()
		{
			ViewCore.FocusFirstControl();
		}

		public virtual bool ShowDialog(object owner)
		{
			// Blocks until the window closes, then reports the flag.
			ViewCore.ShowDialog(owner);
			return DialogResult;
		}
		
		public virtual void OkHandler()
		{
			this.DialogResult = true;
			// The flag is set before Close, so ShowDialog sees it once the view returns.
			ViewCore.Close();
		}

		public virtual bool CanOk()
		{
			return true;
		}
	}
}
