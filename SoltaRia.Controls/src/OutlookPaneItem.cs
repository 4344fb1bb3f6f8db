using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SoltaRia.Controls
{
	/// <summary>
	/// Represents an item contained by an <see cref="OutlookPane"/> control.
	/// </summary>
	[TemplatePart(Name = ElementContentItemName, Type = typeof(ContentPresenter))]
	[TemplatePart(Name = ElementRootName, Type = typeof(Grid))]
	[TemplatePart(Name = ElementHeaderItemName, Type = typeof(ContentPresenter))]
	public class OutlookPaneItem : HeaderedContentControl
	{
		internal ToggleButton associatedButton;
		private ContentPresenter contentItem;
		private const string ElementContentItemName = "ContentItem";
		private const string ElementHeaderItemName = "HeaderItem";
		private const string ElementRootName = "LayoutRoot";
		private ContentPresenter headerItem;
		/// <summary>
		/// Only the Loaded handler writes this, and only to true, so it stays set after the item is
		/// unloaded.
		/// </summary>
		private bool isLoaded;
		private Grid layoutRoot;
		private OutlookPane outlookPane;

		/// <summary>
		/// Identifies the <see cref="IsHidden"/> property
		/// </summary>
		public static readonly DependencyProperty IsHiddenProperty =
			DependencyProperty.Register("IsHidden",
				typeof(bool),
				typeof(OutlookPaneItem),
				new PropertyMetadata(false));

		/// <summary>
		/// Gets or sets the IsHidden
		/// </summary>
		public bool IsHidden
		{
			// Kept equal to IsCollapsed: its value is copied into IsCollapsed when the template is
			// applied, and every IsCollapsed change is copied back.
			get { return (bool)GetValue(IsHiddenProperty); }
			set { SetValue(IsHiddenProperty, value); }
		}

		/// <summary>
		/// Identifies the <see cref="CollapsedDefaultHeader"/> property.
		/// </summary>
		public static readonly DependencyProperty CollapsedDefaultHeaderProperty = DependencyProperty.Register(
			"CollapsedDefaultHeader",
			typeof(object),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="CollapsedDefaultHeaderTemplate"/> property.
		/// </summary>
		public static readonly DependencyProperty CollapsedDefaultHeaderTemplateProperty = DependencyProperty.Register(
			"CollapsedDefaultHeaderTemplate",
			typeof(DataTemplate),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="CollapsedStatusContent"/> property.
		/// </summary>
		public static readonly DependencyProperty CollapsedStatusContentProperty = DependencyProperty.Register(
			"CollapsedStatusContent",
			typeof(object),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="CollapsedStatusContentTemplate"/> property.
		/// </summary>
		public static readonly DependencyProperty CollapsedStatusContentTemplateProperty = DependencyProperty.Register(
			"CollapsedStatusContentTemplate",
			typeof(DataTemplate),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="ContentPadding"/> property.
		/// </summary>
		public static readonly DependencyProperty ContentPaddingProperty =
			DependencyProperty.Register("ContentPadding", typeof(Thickness), typeof(OutlookPaneItem),
						 new PropertyMetadata((new Thickness(0.0d))));

		/// <summary>
		/// Identifies the <see cref="DefaultHeader"/> property.
		/// </summary>
		public static readonly DependencyProperty DefaultHeaderProperty = DependencyProperty.Register(
			"DefaultHeader",
			typeof(object),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="DefaultHeaderTemplate"/> property.
		/// </summary>
		public static readonly DependencyProperty DefaultHeaderTemplateProperty = DependencyProperty.Register(
			"DefaultHeaderTemplate",
			typeof(DataTemplate),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="DisabledForeBrush"/> property.
		/// </summary>
		public static readonly DependencyProperty DisabledForeBrushProperty = DependencyProperty.Register(
			"DisabledForeBrush",
			typeof(Brush),
			typeof(OutlookPaneItem),
			null);

		/// <summary>
		/// Identifies the <see cref="DisplayHeader"/> property.
		/// </summary>
		public static readonly DependencyProperty DisplayHeaderProperty = DependencyProperty.Register(
			"DisplayHeader",
			typeof(object),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="DisplayHeaderTemplate"/> property.
		/// </summary>
		public static readonly DependencyProperty DisplayHeaderTemplateProperty = DependencyProperty.Register(
			"DisplayHeaderTemplate",
			typeof(DataTemplate),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="HighlightForeBrush"/> property.
		/// </summary>
		public static readonly DependencyProperty HighlightForeBrushProperty = DependencyProperty.Register(
			"HighlightForeBrush",
			typeof(Brush),
			typeof(OutlookPaneItem),
			null);

		/// <summary>
		/// Identifies the <see cref="HorizontalHeaderAlignment"/> property.
		/// </summary>
		public static readonly DependencyProperty HorizontalHeaderAlignmentProperty = DependencyProperty.Register(
			"HorizontalHeaderAlignment",
			typeof(HorizontalAlignment),
			typeof(OutlookPaneItem),
			new PropertyMetadata(HorizontalAlignment.Left));

		/// <summary>
		/// Identifies the <see cref="IsCollapsed"/> property.
		/// </summary>
		public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.Register(
			"IsCollapsed",
			typeof(bool),
			typeof(OutlookPaneItem),
			new PropertyMetadata(OnIsCollapsedPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="IsHovered"/> property.
		/// </summary>
		public static readonly DependencyProperty IsHoveredProperty = DependencyProperty.Register(
			"IsHovered",
			typeof(bool),
			typeof(OutlookPaneItem),
			new PropertyMetadata(OnIsHoveredPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="IsSelected"/> property.
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
			"IsSelected",
			typeof(bool),
			typeof(OutlookPaneItem),
			new PropertyMetadata(OnIsSelectedPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="MenuItemHeader"/> property.
		/// </summary>
		public static readonly DependencyProperty MenuItemHeaderProperty = DependencyProperty.Register(
			"MenuItemHeader",
			typeof(object),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="MenuItemHeaderTemplate"/> property.
		/// </summary>
		public static readonly DependencyProperty MenuItemHeaderTemplateProperty = DependencyProperty.Register(
			"MenuItemHeaderTemplate",
			typeof(DataTemplate),
			typeof(OutlookPaneItem),
			new PropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="NormalForeBrush"/> property.
		/// </summary>
		public static readonly DependencyProperty NormalForeBrushProperty = DependencyProperty.Register(
			"NormalForeBrush",
			typeof(Brush),
			typeof(OutlookPaneItem),
			null);

		/// <summary>
		/// Identifies the <see cref="SelectedForeBrush"/> property.
		/// </summary>
		public static readonly DependencyProperty SelectedForeBrushProperty = DependencyProperty.Register(
			"SelectedForeBrush",
			typeof(Brush),
			typeof(OutlookPaneItem),
			null);

		/// <summary>
		/// Identifies the <see cref="VerticalHeaderAlignment"/> property.
		/// </summary>
		public static readonly DependencyProperty VerticalHeaderAlignmentProperty = DependencyProperty.Register(
			"VerticalHeaderAlignment",
			typeof(VerticalAlignment),
			typeof(OutlookPaneItem),
			new PropertyMetadata(VerticalAlignment.Stretch));

		/// <summary>
		/// Initializes a new instance of the <see cref="OutlookPaneItem"/> class and sets the default style key.
		/// </summary>
		public OutlookPaneItem()
		{
			// Any change to IsEnabled repaints, so the disabled brush takes or drops immediately.
			IsEnabledChanged += OutlookPaneItem_IsEnabledChanged;
			// The theme style keyed by this type supplies the template with the named parts.
			DefaultStyleKey = typeof(OutlookPaneItem);
			Loaded += OutlookPaneItem_Loaded;
		}

		/// <summary>
		/// Disabled wins over everything, then pointer-over, then selected. NormalForeBrush is
		/// assigned first so it is the fallback when none of those apply. A null brush in any slot
		/// is assigned as is.
		/// </summary>
		internal void ChangeVisualState(bool useTransitions)
		{
			Foreground = NormalForeBrush;

			if (!IsEnabled)
			{
				Foreground = DisabledForeBrush;
			}
			else
			{
				// This reads the IsMouseOver declared on this class, not UIElement.IsMouseOver, so
				// the highlight colour follows whatever sets that internal property.
				if (IsMouseOver)
				{
					Foreground = HighlightForeBrush;
				}
				else if (IsSelected)
				{
					Foreground = SelectedForeBrush;
				}
			}
		}

		/// <summary>
		/// This does nothing until the item has loaded and belongs to a pane. Loaded and the
		/// OutlookPane setter both call it again, so a collapsed state set earlier is replayed
		/// then.
		/// </summary>
		private void DoToggle(bool isCollapsed)
		{
			if (isLoaded && OutlookPane != null)
			{
				if (isCollapsed)
				{
					OutlookPane.CollapseItem(this);
				}
				else
				{
					OutlookPane.ExpandItem(this);
				}
			}
		}

		/// <summary>
		/// This is true only when the property has no local value. Style setters and inherited
		/// values don't count as local, but a binding does.
		/// </summary>
		private static bool HasDefaultValue(Control control, DependencyProperty property)
		{
			return control.ReadLocalValue(property) == DependencyProperty.UnsetValue;
		}

		private void headerItem_MouseEnter(object sender, MouseEventArgs e)
		{
			IsHovered = true;
			ChangeVisualState(true);
		}

		private void headerItem_MouseLeave(object sender, MouseEventArgs e)
		{
			IsHovered = false;
			ChangeVisualState(true);
		}

		private void headerItem_MouseMove(object sender, MouseEventArgs e)
		{
			// Mouse movement over the header sets hover again, in case a leave was seen without a
			// matching enter.
			IsHovered = true;
			ChangeVisualState(true);
		}

		/// <summary>
		/// Picks up the template parts and applies the header that matches the pane's expanded state.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// IsCollapsed is copied from IsHidden before the template parts are read. The
			// IsCollapsed callback writes the value back into IsHidden, so the two always end up
			// equal. WPF raises the callback only when the value actually changes. SetCurrentValue
			// leaves a binding on either property in place.
			SetCurrentValue(IsCollapsedProperty, IsHidden);
			base.OnApplyTemplate();
			// A template may lack any of these parts; each field is then null and the code that
			// uses it skips that step.
			headerItem = GetTemplateChild(ElementHeaderItemName) as ContentPresenter;
			contentItem = GetTemplateChild(ElementContentItemName) as ContentPresenter;
			layoutRoot = GetTemplateChild(ElementRootName) as Grid;

			if (headerItem != null)
			{
				// Handlers are added each time a template is applied.
				headerItem.MouseMove += headerItem_MouseMove;
				headerItem.MouseLeave += headerItem_MouseLeave;
				headerItem.MouseEnter += headerItem_MouseEnter;
			}

			// With no pane yet, the item is treated as expanded and shows DefaultHeader.
			bool isExpanded = true;
			if (OutlookPane != null)
			{
				isExpanded = OutlookPane.IsExpanded;
			}

			if (isExpanded)
			{
				Header = DefaultHeader;
				HeaderTemplate = DefaultHeaderTemplate;
			}
			else
			{
				Header = CollapsedDefaultHeader;
				HeaderTemplate = CollapsedDefaultHeaderTemplate;
			}
		}

		/// <summary>
		/// The pane is told first, then IsHidden is updated to match. IsHidden is only written from
		/// here and from its own setter.
		/// </summary>
		private static void OnIsCollapsedPropertyChanged(DependencyObject d,
					   DependencyPropertyChangedEventArgs e)
		{
			var item = (OutlookPaneItem)d;
			var newValue = (bool)e.NewValue;
			item.DoToggle(newValue);
			item.SetCurrentValue(IsHiddenProperty, newValue);
		}

		/// <summary>
		/// Hover changes repaint only once the item belongs to a pane.
		/// </summary>
		private static void OnIsHoveredPropertyChanged(DependencyObject d,
					   DependencyPropertyChangedEventArgs e)
		{
			var item = (OutlookPaneItem)d;

			if (item.OutlookPane != null)
			{
				item.ChangeVisualState(true);
			}
		}

		private static void OnIsSelectedPropertyChanged(DependencyObject d,
					   DependencyPropertyChangedEventArgs e)
		{
			var item = (OutlookPaneItem)d;
			var newValue = (bool)e.NewValue;

			// Selecting pushes this item into the pane unless the pane already points at it.
			// Deselecting leaves the pane's SelectedItem alone and only repaints.
			if (newValue)
			{
				if (item.OutlookPane != null && item.OutlookPane.SelectedItem != item)
				{
					item.OutlookPane.SelectedItem = item;
				}
			}
			if (item.OutlookPane != null)
			{
				item.ChangeVisualState(true);
			}
		}

		/// <summary>
		/// Called when the mouse pointer enters the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);

			if (HeaderItem != null)
			{
				// The position is relative to the header's top-left corner.
				Point p = e.GetPosition(HeaderItem);

				// Only a point inside the header's bounds counts as hovering.
				if (p.X >= 0.0 && p.Y >= 0.0 && p.X <= HeaderItem.ActualWidth && p.Y <= HeaderItem.ActualHeight)
				{
					IsHovered = true;
					ChangeVisualState(true);
				}
			}
		}

		/// <summary>
		/// Called when the mouse pointer leaves the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			if (HeaderItem != null)
			{
				// Leaving the whole item always clears hover, wherever the pointer was.
				IsHovered = false;
				ChangeVisualState(true);
			}
		}

		/// <summary>
		/// Called when the left mouse button (LMB) is pressed over the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			// A click only ever selects; clicking a selected item changes nothing and never
			// deselects it.
			if (!IsSelected)
			{
				IsSelected = true;
			}
		}

		/// <summary>
		/// Called when the mouse pointer moves over the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (HeaderItem != null)
			{
				Point p = e.GetPosition(HeaderItem);

				if (p.X >= 0.0 && p.Y >= 0.0 && p.X <= HeaderItem.ActualWidth && p.Y <= HeaderItem.ActualHeight)
				{
					IsHovered = true;
					ChangeVisualState(true);
				}
			}
		}

		private void OutlookPaneItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ChangeVisualState(true);
		}

		private void OutlookPaneItem_Loaded(object sender, RoutedEventArgs e)
		{
			// The flag is set first because DoToggle at the end of this method does nothing while
			// it is false.
			isLoaded = true;
			// A selection made before loading reaches the pane only here, when the pane is already
			// known.
			if (IsSelected && outlookPane != null)
			{
				outlookPane.SelectedItem = this;
				ChangeVisualState(false);
			}

			// A disabled item gets its disabled brush at load, since no IsEnabledChanged may have
			// fired.
			if (!IsEnabled)
			{
				ChangeVisualState(true);
			}
			// Replays a collapsed state set before loading, now that DoToggle can act.
			DoToggle(IsCollapsed);
		}

		/// <summary>
		/// Data items get used as the header, but only when the item is not the container itself,
		/// is not a UIElement, and the header was not set locally. An explicitly assigned header is
		/// never overwritten.
		/// </summary>
		internal static void PrepareHeaderedContentControlContainerForItemOverride(
			HeaderedContentControl element, object item, ItemsControl parent, Style parentItemContainerStyle)
		{
			if (element != item && !(item is UIElement) && HasDefaultValue(element, HeaderedContentControl.HeaderProperty))
			{
				element.Header = item;
			}
		}
		/// <summary>
		/// Gets or sets the collapsed default display header for the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		public object CollapsedDefaultHeader
		{
			get { return GetValue(CollapsedDefaultHeaderProperty); }
			set { SetValue(CollapsedDefaultHeaderProperty, value); }
		}

		/// <summary>
		/// Gets or sets the collapsed default display <see cref="DataTemplate"/> for the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		public DataTemplate CollapsedDefaultHeaderTemplate
		{
			get { return (DataTemplate)GetValue(CollapsedDefaultHeaderTemplateProperty); }
			set { SetValue(CollapsedDefaultHeaderTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the collapsed status header content.
		/// </summary>
		public object CollapsedStatusContent
		{
			get { return GetValue(CollapsedStatusContentProperty); }
			set { SetValue(CollapsedStatusContentProperty, value); }
		}

		/// <summary>
		/// Gets or sets the status content <see cref="DataTemplate"/>.
		/// </summary>
		public DataTemplate CollapsedStatusContentTemplate
		{
			get { return (DataTemplate)GetValue(CollapsedStatusContentTemplateProperty); }
			set { SetValue(CollapsedStatusContentTemplateProperty, value); }
		}

		/// <summary>
		/// Gets the content item (content presenter) for the container element in the current template (read-only).
		/// </summary>
		public ContentPresenter ContentItem
		{
			// This is null until a template with a matching part has been applied.
			get { return contentItem; }
		}

		/// <summary>
		/// Gets or sets the padding of the content.
		/// </summary>
		public Thickness ContentPadding
		{
			get { return (Thickness)GetValue(ContentPaddingProperty); }
			set { SetValue(ContentPaddingProperty, value); }
		}

		/// <summary>
		/// Gets or sets the default display header for the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		public object DefaultHeader
		{
			get { return GetValue(DefaultHeaderProperty); }
			set { SetValue(DefaultHeaderProperty, value); }
		}

		/// <summary>
		/// Gets or sets the default display <see cref="DataTemplate"/> for the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		public DataTemplate DefaultHeaderTemplate
		{
			get { return (DataTemplate)GetValue(DefaultHeaderTemplateProperty); }
			set { SetValue(DefaultHeaderTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the Root Item's text disabled brush.
		/// </summary>
		[Category("Appearance"), Description("Gets or sets the Root Item's text disabled brush.")]
		public Brush DisabledForeBrush
		{
			get { return (Brush)GetValue(DisabledForeBrushProperty); }
			set { SetValue(DisabledForeBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the displayed header for the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		public object DisplayHeader
		{
			get { return GetValue(DisplayHeaderProperty); }
			set { SetValue(DisplayHeaderProperty, value); }
		}

		/// <summary>
		/// Gets or sets the default display <see cref="DataTemplate"/> for the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		public DataTemplate DisplayHeaderTemplate
		{
			get { return (DataTemplate)GetValue(DisplayHeaderTemplateProperty); }
			set { SetValue(DisplayHeaderTemplateProperty, value); }
		}

		/// <summary>
		/// Gets the headeritem (content presenter) for the container element in the current template (read-only).
		/// </summary>
		public ContentPresenter HeaderItem
		{
			get { return headerItem; }
		}

		/// <summary>
		/// Gets or sets the Item's text highlight brush.
		/// </summary>
		[Category("Appearance"), Description("Gets or sets the Item's text highlight brush.")]
		public Brush HighlightForeBrush
		{
			get { return (Brush)GetValue(HighlightForeBrushProperty); }
			set { SetValue(HighlightForeBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the horizontal alignment of the header content within the header area of the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		public HorizontalAlignment HorizontalHeaderAlignment
		{
			get { return (HorizontalAlignment)GetValue(HorizontalHeaderAlignmentProperty); }
			set { SetValue(HorizontalHeaderAlignmentProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the item is in the collapsed state.
		/// </summary>
		public bool IsCollapsed
		{
			get { return (bool)GetValue(IsCollapsedProperty); }
			set { SetValue(IsCollapsedProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the item is in the hovered state.
		/// </summary>
		public bool IsHovered
		{
			get { return (bool)GetValue(IsHoveredProperty); }
			set { SetValue(IsHoveredProperty, value); }
		}

		/// <summary>
		/// Gets a value indicating whether the container element in the current template is loaded (read-only).
		/// </summary>
		public bool IsLoaded
		{
			// Reports the private flag, not FrameworkElement's own loaded state. It stays true
			// after the first Loaded.
			get { return isLoaded; }
		}

		/// <summary>
		/// This hides UIElement.IsMouseOver. Only this assembly can set it, and ChangeVisualState
		/// reads this value instead of WPF's hit-test state.
		/// </summary>
		public new bool IsMouseOver
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the item is in the selected state.
		/// </summary>
		public bool IsSelected
		{
			get { return (bool)GetValue(IsSelectedProperty); }
			set { SetValue(IsSelectedProperty, value); }
		}

		/// <summary>
		/// Gets the layout root for the container element in the current template (read-only).
		/// </summary>
		public Grid LayoutRoot
		{
			get { return layoutRoot; }
		}

		/// <summary>
		/// Gets or sets the specified header for the <see cref="OutlookPane"/> selected part.
		/// </summary>
		public object MenuItemHeader
		{
			get { return GetValue(MenuItemHeaderProperty); }
			set { SetValue(MenuItemHeaderProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="DataTemplate"/> for the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		public DataTemplate MenuItemHeaderTemplate
		{
			get { return (DataTemplate)GetValue(MenuItemHeaderTemplateProperty); }
			set { SetValue(MenuItemHeaderTemplateProperty, value); }
		}

		/// <summary>
		/// Gets or sets the Root Item's text normal brush.
		/// </summary>
		[Category("Appearance")]
		public Brush NormalForeBrush
		{
			get { return (Brush)GetValue(NormalForeBrushProperty); }
			set { SetValue(NormalForeBrushProperty, value); }
		}

		/// <summary>
		/// Gets the OutlookPane that contains this item.
		/// </summary>
		public OutlookPane OutlookPane
		{
			get { return outlookPane; }
			internal set
			{
				// A null pane is ignored, so the item can't be detached from its pane through this
				// setter.
				if (value != null)
				{
					// The field is stored before DoToggle, which reads OutlookPane.
					outlookPane = value;
					DoToggle(IsCollapsed);

					// The header shown matches the pane's expanded state at the moment of
					// attachment. OnApplyTemplate repeats this choice.
					if (outlookPane.IsExpanded)
					{
						Header = DefaultHeader;
						HeaderTemplate = DefaultHeaderTemplate;
					}
					else
					{
						Header = CollapsedDefaultHeader;
						HeaderTemplate = CollapsedDefaultHeaderTemplate;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the Item's text selected brush.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the Root Item's text disabled brush.")]
		public Brush SelectedForeBrush
		{
			get { return (Brush)GetValue(SelectedForeBrushProperty); }
			set { SetValue(SelectedForeBrushProperty, value); }
		}

		/// <summary>
		/// Gets or sets the vertical alignment of the header content within the header area of the <see cref="OutlookPaneItem"/> instance.
		/// </summary>
		public VerticalAlignment VerticalHeaderAlignment
		{
			get { return (VerticalAlignment)GetValue(VerticalHeaderAlignmentProperty); }
			set { SetValue(VerticalHeaderAlignmentProperty, value); }
		}
	}
}
