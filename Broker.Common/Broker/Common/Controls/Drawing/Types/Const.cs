/*
 * Shared drawing helpers: a transparent brush, and a hit test that finds the first visual of a
 * given type under a point.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Broker.Common.Controls.Drawing.Types
{
    class Const
    {
        public static readonly Brush HitTestTransparent = new SolidColorBrush(Colors.Transparent);
        
        /// <summary>
        /// Stops at the first hit of type T and returns default(T) when nothing matches.
        /// </summary>
        public static T FindChildAt<T>(FrameworkElement parent, Point clickPoint)
        {
            T foundUiObject = default(T);
            VisualTreeHelper.HitTest(parent, null, result =>
            {
                if (result.VisualHit is T uiObject)
                {
                    foundUiObject = uiObject;
                    return HitTestResultBehavior.Stop;
                }
                return HitTestResultBehavior.Continue; // Keep looking
            }, new PointHitTestParameters(clickPoint));

            return foundUiObject;
        }
    }
}
