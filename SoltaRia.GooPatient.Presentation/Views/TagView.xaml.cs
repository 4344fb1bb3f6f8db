using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Threading;
using SoltaRia.GooPatient.Applications.ViewModels;
using SoltaRia.GooPatient.Applications.Views;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Edits one tag's name and category.
    /// </summary>
    [Export(typeof(ITagView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TagView : DialogWindow, ITagView
    {
        public TagView()
        {
            InitializeComponent();
        }

        public override void FocusFirstControl()
        {
            nameBox.Focus();
        }

        /// <summary>
        /// OK follows the tag's validation, so it is asked again after each change, once the
        /// bindings have passed the change to the tag.
        /// </summary>
        private void InputChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as TagViewModel;
            if (viewModel != null) Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(viewModel.Validate));
        }
    }
}
