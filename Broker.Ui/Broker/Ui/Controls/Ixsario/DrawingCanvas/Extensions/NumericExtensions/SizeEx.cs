/*
 * Element-wise maximum and minimum helpers for WPF Size values; the by-value methods return new
 * sizes, while the ref overloads of TakeMaxWidth change the caller's variable.
 */
using System.Windows;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions.NumericExtensions;

public static class SizeEx
{
    /// <summary>
    /// Both dimensions must be finite and above zero.
    /// </summary>
    public static bool HasSize(this Size size)
    {
        return size.Width.IsPositiveValue() && size.Height.IsPositiveValue();
    }

    public static Size MaxEquals(this Size size, Size otherSize)
    {
        return new Size(Math.Max(size.Width, otherSize.Width), Math.Max(size.Height, otherSize.Height));
    }

    public static Size MinEquals(this Size size, Size otherSize)
    {
        return new Size(Math.Min(size.Width, otherSize.Width), Math.Min(size.Height, otherSize.Height));
    }

    public static Size MinEquals(this Size size, double width, double height)
    {
        return size.MinEquals(new Size(width, height));
    }

    public static double TakeMaxHeight(this Size size, Size otherSize)
    {
        return size.Height.Max(otherSize.Height);
    }

    /// <summary>
    /// Starts from (0,0) and takes the maximum of each dimension separately, so (10,40) and (30,20)
    /// give (30,40), a size no single input has; an empty sequence gives (0,0).
    /// </summary>
    public static Size TakeMaxSize(this IEnumerable<Size> sizes)
    {
        var aggregateSize = new Size();
        sizes.ForEach(size => aggregateSize = aggregateSize.MaxEquals(size));
        return aggregateSize;
    }

    public static void TakeMaxWidth(this ref Size size, double width)
    {
        size.Width = Math.Max(size.Width, width);
    }

    public static void TakeMaxWidth(this ref Size size, Size otherSize)
    {
        size.Width = Math.Max(size.Width, otherSize.Width);
    }

    public static Size TakeMinSize(this Size size, Size otherSize)
    {
        return new Size(Math.Min(size.Width, otherSize.Width), Math.Min(size.Height, otherSize.Height));
    }
}
