/*
 * Shows a drag thumb that follows the mouse along one edge of a shape, so a new corner can be
 * placed there. The edge comes from an InsertPointLineModel in DataContext. On enter and on move,
 * the cursor is projected onto that edge and the thumb is centred on the result; on leave, the
 * thumb is hidden. OnApplyTemplate must run before any mouse handler, because every handler uses
 * the thumb it finds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.DragPoint;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint
{
	public class InsertPointLine : Control
	{
		#region Members
		public static readonly DependencyProperty StrokeThicknessProperty =
			DependencyProperty.Register("StrokeThickness", typeof(double), typeof(InsertPointLine), new FrameworkPropertyMetadata(0.0));
		private DragPointThumb _dragThumb;
		#endregion
		#region Properties
		public double StrokeThickness
		{
			get { return (double)this.GetValue(StrokeThicknessProperty); }
			set { this.SetValue(StrokeThicknessProperty, value); }
		}
		#endregion

		#region Construction
		static InsertPointLine()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(InsertPointLine), new FrameworkPropertyMetadata(typeof(InsertPointLine)));
		}
		#endregion
		#region Overrides
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Looked up by name each time the template is applied; every mouse handler below
			// shows, hides or moves this thumb.
			_dragThumb = this.GetTemplateChild("PART_DragPointThumb") as DragPointThumb;
		}
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			base.OnMouseEnter(e);

			if (CanInsertPoint)
			{
				_dragThumb.Visibility = Visibility.Visible;
				UpdateDragThumbPosition(e);
			}
		}
		private void UpdateDragThumbPosition(MouseEventArgs e)
		{
			var item = DataContext as InsertPointLineModel;
			var loc = e.GetPosition(this);
			Point pos = ClosestPointToLine(loc, item.RelativePoint1.ToPoint(), item.RelativePoint2.ToPoint());

			// Subtracting half the thumb's rendered size centres it on the projected point; e.g. a
			// 10x10 thumb for point (30, 0) gets Left 25 and Top -5.
			Canvas.SetLeft(_dragThumb, pos.X - _dragThumb.ActualWidth / 2);
			Canvas.SetTop(_dragThumb, pos.Y - _dragThumb.ActualHeight / 2);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (CanInsertPoint)
			{
				if (!_dragThumb.IsVisible)
				{
					_dragThumb.Visibility = Visibility.Visible;
				}

				UpdateDragThumbPosition(e);
			}
			else
			{
				// When no point can be inserted, hide the drag thumb unless the mouse is over it,
				// so it does not look as if a point could be inserted here.
				if (!_dragThumb.IsMouseOver)
				{
					_dragThumb.Visibility = Visibility.Hidden;
				}
			}
		}

		private bool CanInsertPoint
		{
			get
			{
				return true;
			}
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			_dragThumb.Visibility = Visibility.Hidden;
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
			// Marking the press handled keeps it from bubbling on to ancestor elements.
			e.Handled = true;
		}
		#endregion
		#region Private Helpers
		/// <summary>
		/// Projects P onto the line through A and B with a dot product. Example: A=(0,0), B=(10,0),
		/// P=(3,4) gives b2=100, t=0.3 and the point (3,0). t is not clamped, so P=(15,2) gives
		/// t=1.5 and (15,0), which lies past B. When A equals B, b2 is 0 and the result is (NaN,
		/// NaN).
		/// </summary>
		private Point ClosestPointToLine(Point P, Point A, Point B) // vector from A to p
		{
			Point p = new Point();
			p.X = P.X - A.X;
			p.Y = P.Y - A.Y;

			// vector from A to B
			Point b = new Point();
			b.X = B.X - A.X;
			b.Y = B.Y - A.Y;

			double b2 = b.X * b.X + b.Y * b.Y;
			double t = (p.X * b.X + p.Y * b.Y) / b2;

			return new Point(A.X + b.X * t, A.Y + b.Y * t);
		}
		#endregion
	}
}
