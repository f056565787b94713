/*
 * Declares a control whose look comes entirely from the default style found by the type key set in
 * the static constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dranetia.Phoenix.Common.Components.DesignerControl
{
    /// <summary>
    /// Custom Resize Chrome Class
    /// </summary>
    public class ResizeChrome : Control
    {
        static ResizeChrome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ResizeChrome), new FrameworkPropertyMetadata(typeof(ResizeChrome)));
        }
    }
}
