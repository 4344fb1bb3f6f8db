/*
 * A WPF header control for an OutlookPane that switches between an expanded and a collapsed layout
 * and, while collapsed, can show the pane's selected content in a side popup. OnApplyTemplate
 * looks up the named template parts and wires their events, and most other members assume this has
 * already run and that OutlookPane has been assigned. Changes to IsExpanded reset the toggle
 * buttons, swap the layouts through UpdateVisualState and raise Expanded or Collapsed. Pressing
 * the popup button moves the selected item's ContentItem out of this control's Content and into
 * the popup presenter, and UnCheck moves it back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRia.Controls
{
    /// <summary>
    /// Header control for one OutlookPane. The template parts named here are fetched by
    /// OnApplyTemplate, and methods such as UnCheck and UpdateVisualState use them without checking
    /// them for null.
    /// </summary>
    [TemplatePart(Name = "DefaultContentPresenter", Type = typeof(ContentPresenter)), TemplatePart(Name = "PopupToggleButton", Type = typeof(ToggleButton)), TemplatePart(Name = "PopupContent", Type = typeof(ContentPresenter)), TemplatePart(Name = "CollapsedLayout", Type = typeof(Grid)), TemplatePart(Name = "ExpandedLayoutBorder", Type = typeof(Border)), TemplatePart(Name = "ExpandButton", Type = typeof(ToggleButton)), TemplatePart(Name = "CollapseButton", Type = typeof(ToggleButton)), TemplatePart(Name = "ExpandedLayout", Type = typeof(Grid)), TemplatePart(Name = "RootItem", Type = typeof(Grid)), TemplatePart(Name = "Popup", Type = typeof(Popup))]
    public class OutlookPaneHeaderItem : HeaderedContentControl, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The five dependency fields are assigned in the static constructor instead of in their
        /// declarations.
        /// </summary>
        public static readonly DependencyProperty CollapsedHeaderProperty;
        public static readonly DependencyProperty CollapsedHeaderTemplateProperty;
        public static readonly DependencyProperty CollapsedStateButtonContentProperty;
        public static readonly DependencyProperty CollapsedStateButtonContentTemplateProperty;
        public static readonly DependencyProperty IsExpandedProperty;

        /// <summary>
        /// Element names looked up through GetTemplateChild, so a custom template must use the same
        /// names.
        /// </summary>
        private const string ElementCollapseButtonName = "CollapseButton";
        private const string ElementCollapsedHeaderItemName = "CollapsedHeaderItem";
        private const string ElementCollapsedPanelName = "CollapsedLayout";
        private const string ElementContentPresenterName = "DefaultContentPresenter";
        private const string ElementExpandButtonName = "ExpandButton";
        private const string ElementExpandedHeaderItemName = "ExpandedHeaderItem";
        private const string ElementExpandedLayoutBorderName = "ExpandedLayoutBorder";
        private const string ElementExpandedPanelName = "ExpandedLayout";
        private const string ElementPopupButtonName = "PopupToggleButton";
        private const string ElementPopupContentName = "PopupContent";
        private const string ElementPopupName = "Popup";
        private const string ElementRootItemName = "RootItem";

        /// <summary>
        /// The template parts below are cached by OnApplyTemplate. The expander buttons go through
        /// their property setters so that Click handlers are moved from the old button to the new
        /// one.
        /// </summary>
        private ToggleButton collapseButton;
        private Border collapsedHeaderItem;
        private Grid collapsedPanel;
        private ToggleButton expandButton;
        private Border expandedHeaderItem;
        private Border expandedLayoutBorder;
        private Grid expandedPanel;
        /// <summary>
        /// Set to true once popupButton_Checked has opened the popup, and set to false after the
        /// button is unchecked. Read through IsPopupOpened.
        /// </summary>
        private bool isPopupOpened;
        /// <summary>
        /// Owning pane, assigned from outside through the internal OutlookPane setter. It supplies
        /// the selected item, collapse mode, popup width and layout helpers.
        /// </summary>
        private OutlookPane outlookPane;
        private Popup popup;
        private ToggleButton popupButton;
        private ContentPresenter popupContent;
        private ContentPresenter presenter;
        private Grid rootItem;
        private bool autoUpdatePopupButton = true;

        static OutlookPaneHeaderItem()
        {
            CollapsedHeaderProperty = DependencyProperty.Register("CollapsedHeader", typeof(object), typeof(OutlookPaneHeaderItem), new PropertyMetadata(null));
            CollapsedHeaderTemplateProperty = DependencyProperty.Register("CollapsedHeaderTemplate", typeof(DataTemplate), typeof(OutlookPaneHeaderItem), new PropertyMetadata(null));
            CollapsedStateButtonContentProperty = DependencyProperty.Register("CollapsedStateButtonContent", typeof(object), typeof(OutlookPaneHeaderItem), new PropertyMetadata(null));
            CollapsedStateButtonContentTemplateProperty = DependencyProperty.Register("CollapsedStateButtonContentTemplate", typeof(DataTemplate), typeof(OutlookPaneHeaderItem), new PropertyMetadata(null));
            // IsExpanded defaults to true, so a new item starts in the expanded layout. Every
            // later change runs OnIsExpandedPropertyChanged.
            IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(OutlookPaneHeaderItem), new PropertyMetadata(true, new PropertyChangedCallback(OnIsExpandedPropertyChanged)));
        }

        public OutlookPaneHeaderItem()
        {
            // Makes WPF look up the theme style keyed to this type, which provides the template
            // with the named parts.
            DefaultStyleKey = typeof(OutlookPaneHeaderItem);
            // The header item itself never takes keyboard focus.
            Focusable = false;
        }

        /// <summary>
        /// Attached to the selected content element while it is shown in the popup. It drops any
        /// mouse capture that element gains as soon as it gets it.
        /// </summary>
        private void element_GotMouseCapture(object sender, MouseEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                element.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Closes the popup through UnCheck when focus is reported lost and the window's focused
        /// element is neither inside this item nor inside the popup's child.
        /// </summary>
        protected virtual void FocusChanged(bool hasFocus)
        {
            Window window = Window.GetWindow(this);
            bool isInside = false;
            if (window != null)
            {
                DependencyObject focused = FocusManager.GetFocusedElement(window) as DependencyObject;
                if (focused != null)
                {
                    // The walk starts at the focused element's first visual child and climbs
                    // through visual parents. It stops when it reaches this control or the popup
                    // child, and it also stops at the first ancestor that is not a UIElement.
                    for (UIElement element = VisualTreeHelper.GetChild(focused, 0) as UIElement; element != null; element = VisualTreeHelper.GetParent(element) as UIElement)
                    {
                        if (element.Equals(this))
                        {
                            isInside = true;
                            break;
                        }
                        // The popup child is matched by hash code instead of by reference
                        // equality.
                        if (popup.Child != null && element.GetHashCode() == popup.Child.GetHashCode())
                        {
                            isInside = true;
                            break;
                        }
                    }
                }
            }
            // A focus gain never closes the popup. Only a loss of focus that leaves nothing
            // focused inside this item or the popup does.
            if (!hasFocus && !isInside && popup != null)
            {
                UnCheck();
            }
        }

        /// <summary>
        /// Returns true when the element focused within this control's focus scope has this control
        /// as an ancestor.
        /// </summary>
        internal bool HasFocus()
        {
            DependencyObject current = FocusManager.GetFocusedElement(this) as DependencyObject;
            while (current != null)
            {
                if (current == this)
                {
                    return true;
                }
                // When there is no visual parent, the walk falls back to the logical Parent. This
                // lets it climb from the root of a popup's separate visual tree up to the Popup
                // and onward into the main tree.
                DependencyObject parent = VisualTreeHelper.GetParent(current);
                if (parent == null)
                {
                    FrameworkElement element = current as FrameworkElement;
                    if (element != null)
                    {
                        parent = element.Parent;
                    }
                }
                current = parent;
            }
            return false;
        }

        public override void OnApplyTemplate()
        {
            // Every part is looked up again on each template application. Handlers wired here are
            // not removed from parts of an earlier template.
            base.OnApplyTemplate();
            rootItem = GetTemplateChild(ElementRootItemName) as Grid;
            expandedPanel = GetTemplateChild(ElementExpandedPanelName) as Grid;
            collapsedPanel = GetTemplateChild(ElementCollapsedPanelName) as Grid;
            popupButton = GetTemplateChild(ElementPopupButtonName) as ToggleButton;
            popup = GetTemplateChild(ElementPopupName) as Popup;
            popupContent = GetTemplateChild(ElementPopupContentName) as ContentPresenter;
            expandedLayoutBorder = GetTemplateChild(ElementExpandedLayoutBorderName) as Border;
            presenter = GetTemplateChild(ElementContentPresenterName) as ContentPresenter;
            expandedHeaderItem = GetTemplateChild(ElementExpandedHeaderItemName) as Border;
            collapsedHeaderItem = GetTemplateChild(ElementCollapsedHeaderItemName) as Border;
            if (popup != null)
            {
                // The same handler serves the capture changes of both the popup and its content.
                // It clears mouse capture whenever the capture lies inside the popup.
                popup.IsMouseCapturedChanged += popup_IsMouseCapturedChanged;
                popup.IsMouseCaptureWithinChanged += popup_IsMouseCapturedChanged;
            }
            if (popupContent != null)
            {
                popupContent.IsMouseCapturedChanged += popup_IsMouseCapturedChanged;
            }
            if (popup != null)
            {
                // The popup takes no focus. Escape inside it is handled by popup_KeyDown, because
                // keys pressed in the popup's content may not reach this control's OnKeyDown.
                popup.Focusable = false;
                popup.Closed += popup_Closed;
                if (popupContent != null)
                {
                    popupContent.KeyDown += popup_KeyDown;
                }
                popup.KeyDown += popup_KeyDown;
            }
            // These go through the property setters, which subscribe Click and set the buttons'
            // initial check state. ExpandButton is set first, so on the first application its
            // setter still sees CollapseButton as null.
            ExpandButton = GetTemplateChild(ElementExpandButtonName) as ToggleButton;
            CollapseButton = GetTemplateChild(ElementCollapseButtonName) as ToggleButton;
            if (popupButton != null)
            {
                // With ClickMode.Press the popup toggles as soon as the mouse button goes down,
                // not when it is released.
                popupButton.ClickMode = ClickMode.Press;
                popupButton.Checked += popupButton_Checked;
                popupButton.Unchecked += popupButton_Unchecked;
            }
            if (OutlookPane != null)
            {
                // When the pane does not allow collapsing, both expander buttons are hidden. This
                // code requires the template to provide both of them.
                if (!OutlookPane.EnableCollapseMode)
                {
                    ExpandButton.Visibility = Visibility.Collapsed;
                    CollapseButton.Visibility = Visibility.Collapsed;
                }
                OutlookPane.ApplyContentHeightProperty(OutlookPane);
            }
        }

        protected virtual void OnCollapsed()
        {
            // Reaches ToggleExpanded with the Collapsed event, so subclasses can override this
            // step and still raise the event through the base call.
            ToggleExpanded(Collapsed, new RoutedEventArgs());
        }

        protected virtual void OnExpanded()
        {
            ToggleExpanded(Expanded, new RoutedEventArgs());
        }

        /// <summary>
        /// Shared Click handler for both expander buttons. It flips the pane's IsExpanded and then
        /// unchecks both buttons, so they behave like push buttons, not like sticky toggles.
        /// </summary>
        private void OnExpanderButtonClicked(object sender, RoutedEventArgs e)
        {
            if (OutlookPane != null && OutlookPane.EnableCollapseMode)
            {
                OutlookPane.IsExpanded = !OutlookPane.IsExpanded;
                ExpandButton.IsChecked = false;
                CollapseButton.IsChecked = false;
            }
        }

        /// <summary>
        /// This handler touches popupButton, both expander buttons and the layouts directly, so a
        /// change made before the template is applied (in markup, say) updates nothing.
        /// </summary>
        private static void OnIsExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The early return on a missing popupButton is what skips changes made before the
            // template is applied.
            OutlookPaneHeaderItem item = d as OutlookPaneHeaderItem;
            if (item.popupButton == null)
            {
                return;
            }
            bool isExpanded = (bool)e.NewValue;
            // All three toggles are reset before the layout changes, so an open popup is closed
            // through the popup button's Unchecked handler.
            item.popupButton.IsChecked = false;
            item.CollapseButton.IsChecked = false;
            item.ExpandButton.IsChecked = false;
            if (isExpanded)
            {
                item.OnExpanded();
                return;
            }
            item.OnCollapsed();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape closes the popup before normal key handling continues in the base class.
            if (e.Key == Key.Escape)
            {
                UnCheck();
            }
            base.OnKeyDown(e);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Raises PropertyChanged with this control as the sender. Nothing happens if there are
            // no subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void popup_Closed(object sender, EventArgs e)
        {
            // When the popup closes by some other route, the button is unchecked to match. That
            // fires popupButton_Unchecked, which returns the content through UnCheck.
            if (popupButton.IsChecked.HasValue && popupButton.IsChecked.Value)
            {
                popupButton.IsChecked = false;
            }
        }

        private void popup_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When the mouse is captured inside the popup, all capture is released so clicks
            // elsewhere are not held by the popup.
            if (popup.IsMouseCaptureWithin)
            {
                Mouse.Capture(null);
            }
        }

        private void popup_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                UnCheck();
            }
        }

        /// <summary>
        /// Opens the collapsed-mode popup. It does nothing unless the pane and its selected item
        /// exist.
        /// </summary>
        private void popupButton_Checked(object sender, RoutedEventArgs e)
        {
            if (outlookPane != null && outlookPane.SelectedItem != null)
            {
                InvalidateMeasure();
                InvalidateArrange();
                UpdateLayout();
                // Transforming the origin from this control to itself gives the reference point.
                // The popup's vertical offset is that point's Y plus the collapsed header's
                // height, so with Y of 0 and a header 40 high the popup sits 40 below this item's
                // top.
                Point position = TransformToVisual(this).Transform(new Point(0d, 0d));
                // The ContentItem is an element and can have only one logical parent, so it is
                // detached from this control's Content before it is placed in popupContent.
                Content = null;
                outlookPane.SelectedItem.ContentItem.Visibility = Visibility.Visible;
                popupContent.Content = outlookPane.SelectedItem.ContentItem;
                expandedPanel.Visibility = Visibility.Visible;
                FrameworkElement element = outlookPane.SelectedItem.ContentItem.Content as FrameworkElement;
                popup.StaysOpen = true;
                popup.IsOpen = true;
                popupContent.Visibility = Visibility.Visible;
                popup.Placement = PlacementMode.Right;
                popup.Focusable = false;
                popup.AllowsTransparency = true;
                // Layout is forced on the content before and after the popup opens, so its size is
                // settled once it is in the popup.
                if (element != null)
                {
                    element.InvalidateMeasure();
                    element.InvalidateArrange();
                    element.UpdateLayout();
                }
                double headerHeight = CollapsedHeaderItem != null ? CollapsedHeaderItem.ActualHeight : 0d;
                popup.VerticalOffset = position.Y + headerHeight;
                isPopupOpened = true;
                if (element != null)
                {
                    element.InvalidateMeasure();
                    element.InvalidateArrange();
                    element.UpdateLayout();
                    // Removing the handler before adding it keeps repeated opens from attaching it
                    // more than once.
                    element.GotMouseCapture -= element_GotMouseCapture;
                    element.GotMouseCapture += element_GotMouseCapture;
                }
                // The popup and its presenter both take the width the pane sets for collapsed
                // popups.
                popup.Width = OutlookPane.CollapsedPopupWidth;
                popupContent.Width = OutlookPane.CollapsedPopupWidth;
            }
        }

        private void popupButton_Unchecked(object sender, RoutedEventArgs e)
        {
            // UnCheck runs first, and only then is the opened flag cleared.
            UnCheck();
            isPopupOpened = false;
        }

        private void popupContent_GotFocus(object sender, RoutedEventArgs e)
        {
            // Both focus handlers pass HasFocus to FocusChanged, which decides whether the popup
            // should close.
            FocusChanged(HasFocus());
        }

        private void popupContent_LostFocus(object sender, RoutedEventArgs e)
        {
            FocusChanged(HasFocus());
        }

        private void popupContent_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void popupContent_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Invokes the CLR event delegate directly with this control as sender. These events do not
        /// travel through WPF event routing.
        /// </summary>
        private void RaiseEvent(RoutedEventHandler handler, RoutedEventArgs args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Makes ExpandButton show the new state, updates the layout and then raises the given
        /// event.
        /// </summary>
        private void ToggleExpanded(RoutedEventHandler handler, RoutedEventArgs args)
        {
            ToggleButton button = ExpandButton;
            if (button != null)
            {
                // A checked ExpandButton here means the item is expanded.
                button.IsChecked = IsExpanded;
            }
            UpdateVisualState(true);
            RaiseEvent(handler, args);
        }

        /// <summary>
        /// Closes the popup and returns the selected ContentItem from the popup presenter to this
        /// control's Content. It requires the template parts and OutlookPane to be set.
        /// </summary>
        internal void UnCheck()
        {
            popup.IsOpen = false;
            // The content must leave popupContent before it can become this control's Content
            // again.
            popupContent.Content = null;
            if (outlookPane.SelectedItem != null)
            {
                Content = outlookPane.SelectedItem.ContentItem;
                // In the collapsed layout the restored content is hidden, so it shows only inside
                // the popup.
                if (!IsExpanded)
                {
                    (Content as ContentPresenter).Visibility = Visibility.Collapsed;
                }
                popupContent.Visibility = Visibility.Collapsed;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Shows one of the expanded and collapsed panels and header borders and hides the other.
        /// Then it lets the pane recompute its automatic sizing.
        /// </summary>
        internal virtual void UpdateVisualState(bool useTransitions)
        {
            if (IsExpanded)
            {
                expandedPanel.Visibility = Visibility.Visible;
                collapsedPanel.Visibility = Visibility.Collapsed;
                ExpandedHeaderItem.Visibility = Visibility.Visible;
                CollapsedHeaderItem.Visibility = Visibility.Collapsed;
            }
            else
            {
                collapsedPanel.Visibility = Visibility.Visible;
                expandedPanel.Visibility = Visibility.Collapsed;
                ExpandedHeaderItem.Visibility = Visibility.Collapsed;
                CollapsedHeaderItem.Visibility = Visibility.Visible;
            }
            if (OutlookPane != null)
            {
                OutlookPane.ApplyAutoSizeMode(OutlookPane);
            }
        }

        public ToggleButton CollapseButton
        {
            get
            {
                return collapseButton;
            }
            internal set
            {
                // Swapping buttons moves the Click handler from the old button to the new one.
                if (collapseButton != null)
                {
                    collapseButton.Click -= OnExpanderButtonClicked;
                }
                collapseButton = value;
                if (collapseButton != null)
                {
                    // The collapse button starts checked when the item is expanded.
                    collapseButton.IsChecked = IsExpanded;
                    collapseButton.Click += OnExpanderButtonClicked;
                }
            }
        }

        public object CollapsedHeader
        {
            get
            {
                return GetValue(CollapsedHeaderProperty);
            }
            set
            {
                SetValue(CollapsedHeaderProperty, value);
            }
        }

        internal Border CollapsedHeaderItem
        {
            get
            {
                return collapsedHeaderItem;
            }
        }

        public DataTemplate CollapsedHeaderTemplate
        {
            get
            {
                return (DataTemplate)GetValue(CollapsedHeaderTemplateProperty);
            }
            set
            {
                SetValue(CollapsedHeaderTemplateProperty, value);
            }
        }

        public object CollapsedStateButtonContent
        {
            get
            {
                return GetValue(CollapsedStateButtonContentProperty);
            }
            set
            {
                SetValue(CollapsedStateButtonContentProperty, value);
            }
        }

        public DataTemplate CollapsedStateButtonContentTemplate
        {
            get
            {
                return (DataTemplate)GetValue(CollapsedStateButtonContentTemplateProperty);
            }
            set
            {
                SetValue(CollapsedStateButtonContentTemplateProperty, value);
            }
        }

        internal ContentPresenter ContentPresenter
        {
            get
            {
                return presenter;
            }
        }

        public ToggleButton ExpandButton
        {
            get
            {
                return expandButton;
            }
            internal set
            {
                // The ExpandButton setter moves OnExpanderButtonClicked in the same way as
                // CollapseButton's setter. It starts both buttons unchecked, whatever IsExpanded
                // is.
                if (expandButton != null)
                {
                    expandButton.Click -= OnExpanderButtonClicked;
                }
                expandButton = value;
                if (expandButton != null)
                {
                    ExpandButton.IsChecked = false;
                    if (CollapseButton != null)
                    {
                        CollapseButton.IsChecked = false;
                    }
                    expandButton.Click += OnExpanderButtonClicked;
                }
            }
        }

        internal Border ExpandedHeaderItem
        {
            get
            {
                return expandedHeaderItem;
            }
        }

        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }

        /// <summary>
        /// True from the moment popupButton_Checked opens the popup until the popup button is
        /// unchecked.
        /// </summary>
        public bool IsPopupOpened
        {
            get
            {
                return isPopupOpened;
            }
        }

        /// <summary>
        /// Assigned from outside, and it must be set before the popup or expander buttons are used.
        /// The setter does no other work.
        /// </summary>
        public OutlookPane OutlookPane
        {
            get
            {
                return outlookPane;
            }
            internal set
            {
                outlookPane = value;
            }
        }

        public ToggleButton PopupButton
        {
            get
            {
                return popupButton;
            }
        }

        internal ContentPresenter PopupContent
        {
            get
            {
                return popupContent;
            }
        }

        internal Grid RootItem
        {
            get
            {
                return rootItem;
            }
        }

        /// <summary>
        /// Raised by ToggleExpanded once the collapsed layout has been applied.
        /// </summary>
        [Category("Action")]
        public event RoutedEventHandler Collapsed;

        /// <summary>
        /// Raised by ToggleExpanded once the expanded layout has been applied.
        /// </summary>
        [Category("Action")]
        public event RoutedEventHandler Expanded;

        /// <summary>
        /// Raised only by OnPropertyChanged.
        /// </summary>
        [Category("Action")]
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
