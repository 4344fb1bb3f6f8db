/*
 * An items control that, once its template is applied, finds the toggle button named Overflow and
 * exposes it through OverflowButton, keeping both that button and the control itself out of
 * keyboard focus.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SoltaRia.Controls
{
    public class OutlookPaneStatus : ItemsControl
    {
        private OutlookPane outlookPane;
        private ToggleButton overflowButton;

        public OutlookPaneStatus()
        {
            
            this.DefaultStyleKey = typeof (OutlookPaneStatus);
            
        }

      
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The cast gives null when the template has no part named Overflow or that part is not
            // a ToggleButton. OverflowButton then returns null, as it does before any template is
            // applied.
            overflowButton = GetTemplateChild("Overflow") as ToggleButton;

            if(overflowButton!=null)
            {
                overflowButton.Focusable = false;
            }

            Focusable = false;
        }

        public OutlookPane OutlookPane
        {
            get { return outlookPane; }
            // Only code in the same assembly can attach the pane.
            internal set
            {
                outlookPane = value;
            }
        }

        public ToggleButton OverflowButton
        {
            get { return overflowButton; }
        }
    }
}
