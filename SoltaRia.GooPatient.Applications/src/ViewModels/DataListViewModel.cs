/*
 * Base for list screens over editable items. It holds the items shown, the current item and a
 * multi-item selection, and the add, edit and delete commands that a controller assigns. Items are
 * stored as given. Only changes to SelectedItem and to the commands raise PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;

namespace SoltaRia.GooPatient.Applications.ViewModels
{
	public abstract class DataListViewModel<TView,T> : ViewModel<TView> where TView:IView where T : IEditableObject
	{
		private readonly IEnumerable<T> items;
		/// <summary>
		/// Created empty and never replaced, so bindings to it stay valid; this class never fills
		/// it.
		/// </summary>
		private readonly ObservableCollection<T> selectedItems ;
		private T selectedItem;
		private DelegateCommand add;
		private DelegateCommand edit;
		private DelegateCommand delete;

		protected DataListViewModel(TView view, IEnumerable<T> items)
			: base(view)
		{
			this.items = items;
			this.selectedItems = new ObservableCollection<T>();
		}
        
		public IEnumerable<T> Items { get { return items; } }
		
		public ObservableCollection<T> SelectedItems { get { return selectedItems; } }
		
		public T SelectedItem
		{
			get { return selectedItem; }
			set
			{
				// Raises the notification on every set, even when the value is unchanged, unlike
				// the command setters.
				selectedItem = value;
				RaisePropertyChanged("SelectedItem");
			}
		}
		
		public bool Compare<T0>(T0 x, T0 y)
		{
			// Uses the default equality for T0. For example, Compare(3, 3) is true.
			return EqualityComparer<T0>.Default.Equals(x, y);
		}

		public DelegateCommand Add
		{
			get { return add; }
			set
			{
				// The reference check skips the notification when the same command is assigned
				// again.
				if (add != value)
				{
					add = value;
 					RaisePropertyChanged("Add");
				}
			}
		}

		public DelegateCommand Edit
		{
			get { return edit; }
			set
			{
				if (edit != value)
				{
					edit = value;
 					RaisePropertyChanged("Edit");
				}
			}
		}

		public DelegateCommand Delete
		{
			get { return delete; }
			set
			{
				if (delete != value)
				{
					delete = value;
 					RaisePropertyChanged("Delete");
				}
			}
		}
	}
}
