/*
 * A WPF user control whose two dependency properties, an indeterminate flag defaulting to false
 * and a fill brush defaulting to blue, are available to its XAML markup and to bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoltaRia.Controls
{
    /// <summary>
    /// Interaction logic for W8ProgressBar.xaml
    /// </summary>
    public partial class W8ProgressBar : UserControl
    {
        /// <summary>
        /// Being a dependency property lets the value be bound, styled or animated.
        /// </summary>
        public static readonly DependencyProperty IsIndeterminateProperty =
            DependencyProperty.Register("IsIndeterminate", typeof (bool), typeof (W8ProgressBar), new UIPropertyMetadata(false));

        public static readonly DependencyProperty FillColorProperty =
            DependencyProperty.Register("FillColor", typeof(SolidColorBrush), typeof(W8ProgressBar), new PropertyMetadata(Brushes.Blue));

        public bool IsIndeterminate
        {
            get { return (bool)GetValue(IsIndeterminateProperty); }
            // Bindings and XAML call SetValue directly, so logic added to this setter would be
            // skipped there.
            set
            {
                SetValue(IsIndeterminateProperty, value);
            }
        }

        public SolidColorBrush FillColor
        {
            get { return (SolidColorBrush)GetValue(FillColorProperty); }
            set
            {
                SetValue(FillColorProperty, value);
            }
        }

        public W8ProgressBar()
        {
            // Loads the paired XAML markup.
            InitializeComponent();
        }
    }
}
