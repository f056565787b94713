/*
 * Hosts one detection shape on the designer canvas and carries the settings its template draws
 * with: points, strokes, styles for the move thumb and point chromes, and shape and counter types.
 * A right-click on the move thumb builds a fresh context menu from the current read-only state,
 * the inherited ShowSendToBack flag and whether the content is an exclusion region. The menu is
 * cancelled when none of these apply. Mouse presses are swallowed while the item is read-only, and
 * they go to the base designer item only when they don't come from a point chrome. Width and
 * height always follow the rendered size and can't be set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Broker.Ui.Controls.Ixsario;
using Broker.Ui.Extensions;
using Broker.Ui.Resources.Languages;
using Dranetia.Phoenix.Common.Components.DesignerControl;
using Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl.ShapeModels;
using Dranetia.Phoenix.Common.Extensions;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl
{
	/// <summary>
	/// A <see cref="DesignerItem"/> derived item which goes hand-in-hand with the <see cref="ObjectDetectionDesigner"/> control. It's used
	/// to represent a polygon shape of object detection regions and zones.  It also implements its own custom members like <see cref="MoveThumbStyle"/> for the
	/// special move thumb with makes use of the shape's outline shape as the thumb.
	/// </summary>
	public class ObjectDetectionItem : DesignerItem
	{
		#region Members
		/// <summary>
		/// Attached and inherited, so setting it once on an ancestor such as the designer turns on
		/// the Send to back entry for every item below it; it defaults to false.
		/// </summary>
		public static readonly DependencyProperty ShowSendToBackProperty = DependencyProperty.RegisterAttached("ShowSendToBack", typeof(bool), typeof(ObjectDetectionItem),
			new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
		/// <summary>
		/// AffectsMeasure makes layout run again when a new list is assigned. Changing the items
		/// inside the same list raises no property change, so a new list must be assigned for the
		/// item to resize.
		/// </summary>
		public static readonly DependencyProperty DrawPointsProperty = DependencyProperty.Register("DrawPoints", typeof(IList<ObjectDetectionRelativePoint>),
				typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));
		public static readonly DependencyProperty IsValidShapeProperty = DependencyProperty.Register("IsValidShape", typeof(bool), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(0.0));
		public static readonly DependencyProperty MoveThumbStyleProperty = DependencyProperty.Register("MoveThumbStyle", typeof(Style), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty InsertPointChromeStyleProperty = DependencyProperty.Register("InsertPointChromeStyle", typeof(Style), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty DragPointsChromeStyleProperty = DependencyProperty.Register("DragPointsChromeStyle", typeof(Style), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty OverlayStrokeProperty = DependencyProperty.Register("OverlayStroke", typeof(Brush), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty OverlayStrokeThicknessProperty = DependencyProperty.Register("OverlayStrokeThickness", typeof(double), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(0.0));
        /// <summary>
        /// Attached and inherited like ShowSendToBack, so one command set on an ancestor reaches
        /// every item. BuildContextMenu wires it to the remove entry of an exclusion region, with
        /// the item's DataContext as the parameter.
        /// </summary>
        public static readonly DependencyProperty DeleteItemCommandProperty = DependencyProperty.RegisterAttached("DeleteItemCommand", typeof(ICommand), typeof(ObjectDetectionItem),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Header text for that remove entry; it is not inherited, so it has to be set on each item
        /// or through its style.
        /// </summary>
        public static readonly DependencyProperty DeleteItemTextProperty = DependencyProperty.Register("DeleteItemText", typeof(string), typeof(ObjectDetectionItem),
            new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty ObjectShapeTypeProperty = DependencyProperty.Register("ObjectShapeType", typeof(ObjectShapeType),
				typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(ObjectShapeType.Zone));
		public static readonly DependencyProperty ObjectDetectionTypeProperty = DependencyProperty.Register("ObjectDetectionType", typeof(ObjectDetectionType),
				typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(ObjectDetectionType.Object));
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(null));
		public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(true));
		public static readonly DependencyProperty SelectedStrokeThicknessProperty = DependencyProperty.Register("SelectedStrokeThickness", typeof(double), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(0.0));
		public static readonly DependencyProperty SelectedOverlayStrokeThicknessProperty = DependencyProperty.Register("SelectedOverlayStrokeThickness", typeof(double), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(0.0));
		/// <summary>
		/// CanInsertPoint and CanDeletePoint both default to true.
		/// </summary>
		public static readonly DependencyProperty CanInsertPointProperty = DependencyProperty.Register("CanInsertPoint", typeof(bool), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(true));
		public static readonly DependencyProperty CanDeletePointProperty = DependencyProperty.Register("CanDeletePoint", typeof(bool), typeof(ObjectDetectionItem),
				new PropertyMetadata(true));
		public static readonly DependencyProperty WrongWayAngleProperty = DependencyProperty.Register("WrongWayAngle", typeof(double), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(0.0));
		public static readonly DependencyProperty CentroidProperty = DependencyProperty.Register("Centroid", typeof(Point), typeof(ObjectDetectionItem),
				new FrameworkPropertyMetadata(new Point()));
		public static readonly DependencyProperty CounterTypeProperty = DependencyProperty.Register("CounterType", typeof(CounterAnalyticType),
				typeof(ObjectDetectionItem), new FrameworkPropertyMetadata(CounterAnalyticType.UniDirectional));
		public static readonly DependencyProperty CellOverlayModeProperty = DependencyProperty.Register("CellOverlayMode", typeof(bool), typeof(ObjectDetectionItem),
			new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty CustomContextMenuProperty = DependencyProperty.Register("CustomContextMenu", typeof(ContextMenu), typeof(ObjectDetectionItem),
			new FrameworkPropertyMetadata(null, CustomContextMenuPropertyChanged));
		public static readonly DependencyProperty CellOverlayModeHeightProperty = DependencyProperty.Register("CellOverlayModeHeight", typeof(double), typeof(ObjectDetectionItem),
			new FrameworkPropertyMetadata(0.0));
		#endregion
		#region Properties
		/// <summary>
		/// Represents the relative points to be drawn.
		/// </summary>
		public IList<ObjectDetectionRelativePoint> DrawPoints
		{
			get { return (IList<ObjectDetectionRelativePoint>)GetValue(DrawPointsProperty); }
			set { SetValue(DrawPointsProperty, value); }
		}
		public bool IsValidShape
		{
			get { return (bool)GetValue(IsValidShapeProperty); }
			set { SetValue(IsValidShapeProperty, value); }
		}
		public double StrokeThickness
		{
			get { return (double)GetValue(StrokeThicknessProperty); }
			set { SetValue(StrokeThicknessProperty, value); }
		}
		public Style MoveThumbStyle
		{
			get { return (Style)GetValue(MoveThumbStyleProperty); }
			set { SetValue(MoveThumbStyleProperty, value); }
		}
		public Style InsertPointChromeStyle
		{
			get { return (Style)GetValue(InsertPointChromeStyleProperty); }
			set { SetValue(InsertPointChromeStyleProperty, value); }
		}
		public Style DragPointsChromeStyle
		{
			get { return (Style)GetValue(DragPointsChromeStyleProperty); }
			set { SetValue(DragPointsChromeStyleProperty, value); }
		}
		public Brush OverlayStroke
		{
			get { return (Brush)GetValue(OverlayStrokeProperty); }
			set { SetValue(OverlayStrokeProperty, value); }
		}
		public double OverlayStrokeThickness
		{
			get { return (double)GetValue(OverlayStrokeThicknessProperty); }
			set { SetValue(OverlayStrokeThicknessProperty, value); }
		}
        public static ICommand GetDeleteItemCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(DeleteItemCommandProperty);
        }
        public static void SetDeleteItemCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(DeleteItemCommandProperty, value);
        }
        public string DeleteItemText
        {
            get { return (string)GetValue(DeleteItemTextProperty); }
            set { SetValue(DeleteItemTextProperty, value); }
        }
        public ObjectShapeType ObjectShapeType
		{
			get { return (ObjectShapeType)GetValue(ObjectShapeTypeProperty); }
			set { SetValue(ObjectShapeTypeProperty, value); }
		}
		public ObjectDetectionType ObjectDetectionType
		{
			get { return (ObjectDetectionType)GetValue(ObjectDetectionTypeProperty); }
			set { SetValue(ObjectDetectionTypeProperty, value); }
		}
		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}
		public bool IsActive
		{
			get { return (bool)GetValue(IsActiveProperty); }
			set { SetValue(IsActiveProperty, value); }
		}
		public double SelectedStrokeThickness
		{
			get { return (double)GetValue(SelectedStrokeThicknessProperty); }
			set { SetValue(SelectedStrokeThicknessProperty, value); }
		}
		public double SelectedOverlayStrokeThickness
		{
			get { return (double)GetValue(SelectedOverlayStrokeThicknessProperty); }
			set { SetValue(SelectedOverlayStrokeThicknessProperty, value); }
		}
		public bool CanInsertPoint
		{
			get { return (bool)GetValue(CanInsertPointProperty); }
			set { SetValue(CanInsertPointProperty, value); }
		}
		public bool CanDeletePoint
		{
			get { return (bool)GetValue(CanDeletePointProperty); }
			set { SetValue(CanDeletePointProperty, value); }
		}
		public double WrongWayAngle
		{
			get { return (double)GetValue(WrongWayAngleProperty); }
			set { SetValue(WrongWayAngleProperty, value); }
		}
		public Point Centroid
		{
			get { return (Point)GetValue(CentroidProperty); }
			set { SetValue(CentroidProperty, value); }
		}
		public CounterAnalyticType CounterType
		{
			get { return (CounterAnalyticType)GetValue(CounterTypeProperty); }
			set { SetValue(CounterTypeProperty, value); }
		}
		public bool CellOverlayMode
		{
			get { return (bool)GetValue(CellOverlayModeProperty); }
			set { SetValue(CellOverlayModeProperty, value); }
		}
		public ContextMenu CustomContextMenu
		{
			get { return (ContextMenu)GetValue(CustomContextMenuProperty); }
			set { SetValue(CustomContextMenuProperty, value); }
		}
		/// <summary>
		/// Mirrors each new value into FrameworkElement.ContextMenu, so a null value clears it. The
		/// copy is one-way: setting ContextMenu directly leaves CustomContextMenu unchanged.
		/// </summary>
		private static void CustomContextMenuPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var item = d as ObjectDetectionItem;
			if (item != null)
			{
				item.ContextMenu = e.NewValue as ContextMenu;
			}
		}
		public double CellOverlayModeHeight
		{
			get { return (double)GetValue(CellOverlayModeHeightProperty); }
			set { SetValue(CellOverlayModeHeightProperty, value); }
		}
		/// <summary>
		/// Reports the rendered width, which is 0 until the first layout pass. The setter throws
		/// NotSupportedException, because the size comes from DrawPoints.
		/// </summary>
		public override double ItemWidth
		{
			get { return ActualWidth; }
			// ReSharper disable once ValueParameterNotUsed
			set { throw new NotSupportedException("Use the DrawPoints property instead."); }
		}
		public override double ItemHeight
		{
			get { return ActualHeight; }
			// ReSharper disable once ValueParameterNotUsed
			set { throw new NotSupportedException("Use the DrawPoints property instead."); }
		}
		#endregion
		#region Construction
		public ObjectDetectionItem()
		{
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Acts only on right-clicks whose source is the move thumb. The menu is rebuilt on every
		/// opening and placed on the thumb, so it reflects the current IsReadOnly, ShowSendToBack
		/// and content.
		/// </summary>
		protected override void OnContextMenuOpening(ContextMenuEventArgs e)
		{
			if (e.Source is ObjectDetectionMoveThumb contextMenu)
			{
                //If this context menu is for an exclusion region, we want to add an additional "Remove exclusion region" option.
				var isExRegion = contextMenu.TemplatedParent is ObjectDetectionItem parent && parent.Content is ExRegionItem;

				contextMenu.ContextMenu = BuildContextMenu(isExRegion);

				// BuildContextMenu returns null when the item is read-only or when no entry
				// applies. When IsValid() reports false for the result, the event is marked
				// handled, which stops WPF from opening a menu.
				if (contextMenu.ContextMenu.IsValid() == false)
                {
                    e.Handled = true;
                }
			}
			// The base handler runs for every source, including right-clicks that land elsewhere
			// on the item.
			base.OnContextMenuOpening(e);
		}
		/// <summary>
		/// Returns null when the item is read-only. Otherwise it adds Send to back when the
		/// inherited ShowSendToBack is true, and a remove entry for exclusion regions. Example:
		/// both true gives two entries, with Send to back first; both false gives an empty menu,
		/// which is turned into null.
		/// </summary>
		private ContextMenu BuildContextMenu(bool isExRegion)
		{
            ContextMenu contextMenu = null;

			if (IsReadOnly)
			{
                return contextMenu;
            }

			contextMenu = new ContextMenu();

			if (GetShowSendToBack(this))
			{
				var sendToBackMenuItem = new MenuItem { Header = Strings.SendToBackMsg };
				sendToBackMenuItem.Click += SendToBack_Click;
				contextMenu.Items.Add(sendToBackMenuItem);
			}
			if (isExRegion)
			{
                MenuItem deleteExRegionMenuItem = new MenuItem();
                // The remove entry's command, parameter and header come from this item's
                // DeleteItemCommand, DataContext and DeleteItemText through
                // CreateBindingForProperty, so the command receives the item's DataContext.
                deleteExRegionMenuItem.CreateBindingForProperty(MenuItem.CommandProperty, DeleteItemCommandProperty, this);
                deleteExRegionMenuItem.CreateBindingForProperty(MenuItem.CommandParameterProperty, DataContextProperty, this);
                deleteExRegionMenuItem.CreateBindingForProperty(MenuItem.HeaderProperty, DeleteItemTextProperty, this);
                contextMenu.Items.Add(deleteExRegionMenuItem);
			}

			// An empty menu becomes null, so the caller treats it the same as a read-only item.
			if (contextMenu.Items.Count == 0)
			{
				contextMenu = null;
			}
            return contextMenu;
        }
		/// <summary>
		/// Preview events tunnel from the outside in, so this runs before any child sees the press.
		/// Marking it handled while read-only also marks the paired bubbling MouseDown, so the
		/// usual handlers of child elements don't run. For presses on a drag or insert chrome, the
		/// base class is skipped and the press is left to that chrome.
		/// </summary>
		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			if (IsReadOnly)
			{
				// If the control is readonly don't let anything happen.
				e.Handled = true;
			}
			else if (!(e.Source is DragPointsChrome) && !(e.Source is InsertPointChrome))
			{
				// Only let the base class handle the event if the other chromes can't deal with it.
				base.OnPreviewMouseDown(e);
			}
		}
		#endregion
		#region Events
		private void SendToBack_Click(object sender, RoutedEventArgs e)
		{
			// The null check skips the call when DesignerCanvas is null.
			DesignerCanvas?.SendToBack(this);
		}
		#endregion
		#region Public Static Methods
		/// <summary>
		/// Static accessors for the attached ShowSendToBack property. BuildContextMenu reads it
		/// through GetShowSendToBack(this), so it picks up a value inherited from an ancestor.
		/// </summary>
		public static bool GetShowSendToBack(DependencyObject obj)
		{
			return (bool)obj.GetValue(ShowSendToBackProperty);
		}
		public static void SetShowSendToBack(DependencyObject obj, bool value)
		{
			obj.SetValue(ShowSendToBackProperty, value);
		}
		#endregion
	}
}
