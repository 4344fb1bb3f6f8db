using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoltaRia.GooPatient.Applications.Views;
using SoltaRia.GooPatient.Domain;

namespace SoltaRia.GooPatient.Presentation.Views
{
    /// <summary>
    /// Edits one journal record: its text with hashtags, and its attached files.
    /// </summary>
    [Export(typeof(IJournalRecordView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class JournalRecordView : DialogWindow, IJournalRecordView
    {
        public JournalRecordView()
        {
            InitializeComponent();
        }

        public override void FocusFirstControl()
        {
            textBox.Focus();
        }

        /// <summary>
        /// Puts the tag text at the caret (replacing any selection), kept apart from the words
        /// around it by spaces, and hands the new text to the view model.
        /// </summary>
        public void InsertTag(string tagtext)
        {
            if (string.IsNullOrEmpty(tagtext)) return;

            int start = textBox.SelectionStart;
            int end = start + textBox.SelectionLength;
            string text = textBox.Text ?? string.Empty;
            if (start > 0 && !char.IsWhiteSpace(text[start - 1])) tagtext = " " + tagtext;
            if (end >= text.Length || !char.IsWhiteSpace(text[end])) tagtext += " ";

            textBox.SelectedText = tagtext;
            textBox.CaretIndex = start + tagtext.Length;
            textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            textBox.Focus();
        }

        private void TagsListMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click on a tag itself, not on the scroll bar or the empty area.
            var item = ItemsControl.ContainerFromElement(tagsList, e.OriginalSource as DependencyObject) as ListBoxItem;
            var tag = item != null ? item.DataContext as Tag : null;
            if (tag != null) InsertTag(tag.HashName);
        }
    }
}
