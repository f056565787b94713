/*
 * Holds shared constants for the panoramic view and a helper that finds the element under a point.
 */
using System.Windows;
using System.Windows.Media;

namespace Milestone.ClientViews.Features.PanoView.Types;

internal sealed class Const
{
    public static readonly Brush HitTestTransparent = new SolidColorBrush(Colors.Transparent);

    public const string SelectedPanoFqid = "SelectedPanoFqid";

    public const string SelectedPtzFqid = "SelectedPtzFqid";

    /// <summary>
    /// Returns the first hit visual that is itself of type T and stops testing there. Ancestors of
    /// the hit visual are not checked, and if nothing matches, the result is default.
    /// </summary>
    public static T FindChildAt<T>(FrameworkElement parent, Point clickPoint)
    {
        T foundUiObject = default!;
        VisualTreeHelper.HitTest(parent, null, HitTestResultCallback, new PointHitTestParameters(clickPoint));
        return foundUiObject;

        HitTestResultBehavior HitTestResultCallback(HitTestResult result)
        {
            if (result.VisualHit is not T foundElement) return HitTestResultBehavior.Continue;
            foundUiObject = foundElement;
            return HitTestResultBehavior.Stop;
        }
    }
}
