/*
 * A combo box that copies the caret position and selection length of its editable text box
 * whenever that selection changes. The values stay readable through SelectionStart and
 * SelectionLenght.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace SoltaRia.Controls
{
   public class RenameComboBox:ComboBox
    {

       public RenameComboBox()
       {
           DependencyPropertyDescriptor.FromProperty(ComboBox.TextProperty, typeof(RenameComboBox));
       }


       protected System.Windows.Controls.TextBox EditableTextBox
       {
           get
           { return (System.Windows.Controls.TextBox)GetTemplateChild("PART_EditableTextBox"); }
       }

     /// <summary>
     /// Recording is suppressed whenever silenceEvents is nonzero, so the last copied values
     /// persist.
     /// </summary>
     int  silenceEvents;
     int length, start;

     public int SelectionStart
     {
         get { return start; }
     }

     public int SelectionLenght
     {
         get { return length; }
     }
       public override void OnApplyTemplate()
       {
           base.OnApplyTemplate();
           // The subscription happens on each template application, against whatever part the
           // current template supplies.
           EditableTextBox.SelectionChanged += new RoutedEventHandler(EditableTextBox_SelectionChanged);
       }

       void EditableTextBox_SelectionChanged(object sender, RoutedEventArgs e)
       {
           if (silenceEvents == 0)
           {
               // The values are read from the event's original source, the text box that raised
               // SelectionChanged.
               start = ((System.Windows.Controls.TextBox)e.OriginalSource).SelectionStart;
               length = ((System.Windows.Controls.TextBox)e.OriginalSource).SelectionLength;
           }
       }
    }
}
