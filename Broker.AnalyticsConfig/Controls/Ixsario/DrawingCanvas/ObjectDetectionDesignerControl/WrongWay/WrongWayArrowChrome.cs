/*
 * A templated WPF control for the wrong-way arrow that exposes the arrow's rotation angle and a
 * flag for showing its rotate thumb. Its look comes entirely from a style keyed by this type,
 * which the template binds to these two properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.WrongWay
{
    public class WrongWayArrowChrome : Control
    {
        /// <summary>
        /// The angle defaults to 0.0 as a double literal, matching the registered type. An integer
        /// default would make registration throw.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof(double), typeof(WrongWayArrowChrome), new FrameworkPropertyMetadata(0.0));
        public static readonly DependencyProperty ShowRotateThumbProperty =
            DependencyProperty.Register(nameof(ShowRotateThumb), typeof(bool), typeof(WrongWayArrowChrome), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Points the default style key at this type, so WPF looks up this control's own theme
        /// style instead of the plain Control style.
        /// </summary>
        static WrongWayArrowChrome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WrongWayArrowChrome), new FrameworkPropertyMetadata(typeof(WrongWayArrowChrome)));
        }

        public double Angle
        {
            get => (double)GetValue(AngleProperty);
            set => SetValue(AngleProperty, value);
        }
        /// <summary>
        /// This is false by default, so the rotate thumb stays hidden until it is enabled.
        /// </summary>
        public bool ShowRotateThumb
        {
            get => (bool)GetValue(ShowRotateThumbProperty);
            set => SetValue(ShowRotateThumbProperty, value);
        }
    }
}
