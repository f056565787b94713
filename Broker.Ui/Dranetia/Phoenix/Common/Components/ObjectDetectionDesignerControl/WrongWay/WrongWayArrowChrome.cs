/*
 * Declares a templated control that carries an arrow angle and a flag for showing its rotate
 * thumb; it has no drawing code, so drawing and rotating are left to its style.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl.WrongWay
{
	public class WrongWayArrowChrome : Control
	{
		#region Members
		public WrongWayArrowChrome()
		{
		}
		public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(WrongWayArrowChrome), new FrameworkPropertyMetadata(0.0));
		public static readonly DependencyProperty ShowRotateThumbProperty = DependencyProperty.Register("ShowRotateThumb", typeof(bool), typeof(WrongWayArrowChrome), new
			FrameworkPropertyMetadata(false));
		#endregion Members
		#region Properties
		public double Angle
		{
			get { return (double)GetValue(AngleProperty); }
			set { SetValue(AngleProperty, value); }
		}
		public bool ShowRotateThumb
		{
			get { return (bool)GetValue(ShowRotateThumbProperty); }
			set { SetValue(ShowRotateThumbProperty, value); }
		}
		#endregion
		#region Construction
		/// <summary>
		/// Overriding the default style key makes WPF look up the theme style keyed by this type
		/// instead of Control's, so without a matching style the control shows nothing.
		/// </summary>
		static WrongWayArrowChrome()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WrongWayArrowChrome), new FrameworkPropertyMetadata(typeof(WrongWayArrowChrome)));
		}
		#endregion
	}
}
