/*
 * Static helpers for doubles, WPF Size values and Range<double> bounds used by the drawing canvas.
 * The comparisons test against double.Epsilon, the smallest positive double, so IsZero, IsEqualTo
 * and their relatives amount to exact comparisons, and NaN makes both IsEqualTo and IsNotEqualTo
 * false. The Extend overloads and the RangeOf helpers seed their bounds with NaN, so the first
 * value seen replaces them. Methods that take a Size by value return a changed copy, while the ref
 * overloads change the caller's variable.
 */
using System.Windows;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions.NumericExtensions;

public static class DoubleEx
{
    /// <summary>
    /// Determines the absolute difference between the double and a compare value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="otherValue">The compare value.</param>
    /// <returns></returns>
    public static double AbsoluteDifference(this double value, double otherValue)
    {
        return Math.Abs(value - otherValue);
    }

    /// <summary>
    /// Size is a struct, so only the returned copy is widened and the caller's variable stays as it
    /// was; a total below zero makes the Width setter throw.
    /// </summary>
    public static Size AddToWidth(this Size size, double value)
    {
        size.Width += value;
        return size;
    }

    /// <summary>
    /// All returns true for no arguments, so AllAreZero() is true while AnyAreZero() below is
    /// false.
    /// </summary>
    public static bool AllAreZero(params double[] args)
    {
        return args.All(IsZero);
    }

    public static bool AnyAreZero(params double[] args)
    {
        return args.Any(IsZero);
    }

    /// <summary>
    /// Rounds toward positive infinity before the cast, so 1.2 gives 2 and -1.2 gives -1.
    /// </summary>
    public static int Ceiling(this double value)
    {
        return (int)Math.Ceiling(value);
    }

    public static double EnsureValid(this double value, Func<double, bool> predicate, double validValue)
    {
        return predicate(value) ? value : validValue;
    }

    public static int Floor(this double value)
    {
        return (int)Math.Floor(value);
    }

    /// <summary>
    /// True only for a finite value other than zero; NaN and both infinities fail HasValue first.
    /// </summary>
    public static bool HasNonZeroValue(this double value)
    {
        return value.HasValue() && value.IsNotZero();
    }

    /// <summary>
    /// Gets a value indicating whether the current instance value is not a special value.
    /// </summary>
    /// <returns></returns>
    public static bool HasValue(this double value)
    {
        return !double.IsInfinity(value) && !double.IsNaN(value);
    }

    public static bool IsEqualTo(this double value, double otherValue)
    {
        return Math.Abs(value - otherValue) < double.Epsilon;
    }

    public static bool IsGreaterThan(this double value1, double value2)
    {
        // IsEqualTo holds only for an exact match, so this gives the same result as the plain >
        // operator.
        return value1 > value2 && !value1.IsEqualTo(value2);
    }

    public static bool IsGreaterThanOrEqual(this double value1, double value2)
    {
        return value1 > value2 || value1.IsEqualTo(value2);
    }

    public static bool IsLessThan(this double value1, double value2)
    {
        return value1 < value2 && !value1.IsEqualTo(value2);
    }

    public static bool IsNaN(this double value)
    {
        return double.IsNaN(value);
    }

    public static double IfNaN(this double value, double valueIfNaN)
    {
        return double.IsNaN(value) ? valueIfNaN : value;
    }

    public static bool IsNotEqualTo(this double value, double otherValue)
    {
        return Math.Abs(value - otherValue) > double.Epsilon;
    }

    public static bool IsNotZero(this double value)
    {
        return !value.IsZero();
    }

    /// <summary>
    /// Picks the Math.Sign overload for T at run time; zero or a negative value becomes default(T),
    /// so -3 and 0 both give 0 while 5 stays 5. A type with no Math.Sign overload fails at run
    /// time, and a double NaN makes Math.Sign throw ArithmeticException.
    /// </summary>
    public static T? EnsurePositive<T>(this T value)
    {
        return Math.Sign((dynamic)value!) != 1 ? default : value;
    }

    /// <summary>
    /// Positive infinity fails HasNonZeroValue, so only finite values above zero pass.
    /// </summary>
    public static bool IsPositiveValue(this double value)
    {
        return value.HasNonZeroValue() && Math.Sign(value) == 1;
    }

    public static bool IsSpecialValue(this double value)
    {
        return double.IsNaN(value) ||
               double.IsInfinity(value) ||
               double.IsNegativeInfinity(value) ||
               double.IsPositiveInfinity(value);
    }

    public static bool IsZero(this double value)
    {
        return Math.Abs(value - 0) < double.Epsilon;
    }

    /// <summary>
    /// Compares the absolute value strictly, so -5 against 3 is true and -3 against 3 is false.
    /// </summary>
    public static bool MagnitudeIs(this double value, double otherValue)
    {
        return Math.Abs(value) > otherValue;
    }

    public static double Max(this double value, double otherValue)
    {
        return Math.Max(value, otherValue);
    }

    /// <summary>
    /// Starts from a NaN range so that the first range's bounds are taken as they are, then widens
    /// with each later range; [2,5] and [1,3] merge to [1,5]. With no ranges both bounds stay NaN.
    /// </summary>
    public static Range<double> Extend(this IEnumerable<Range<double>> ranges)
    {
        var mergedRange = new Range<double>(double.NaN, double.NaN);
        ranges.ForEach(r => mergedRange.Extend(r));

        return mergedRange;
    }

    /// <summary>
    /// Returns true when either bound moved. A NaN bound in other never wins a comparison, so it is
    /// copied only while the range's own bound is still NaN.
    /// </summary>
    public static bool Extend(this Range<double> range, Range<double> other)
    {
        var changed = false;

        if (other.Maximum > range.Maximum || double.IsNaN(range.Maximum))
        {
            range.Maximum = other.Maximum;
            changed = true;
        }

        if (other.Minimum < range.Minimum || double.IsNaN(range.Minimum))
        {
            range.Minimum = other.Minimum;
            changed = true;
        }

        return changed;
    }

    /// <summary>
    /// min is tested first and NaN fails both tests, so a NaN value comes back unchanged.
    /// </summary>
    public static double Clamp(this double value, double min, double max)
    {
        if (value < min)
        {
            return min;
        }

        if (value > max)
        {
            return max;
        }

        return value;
    }

    public static bool Extend(this Range<double> range, double value)
    {
        var changed = false;

        if (value > range.Maximum || double.IsNaN(range.Maximum))
        {
            range.Maximum = value;
            changed = true;
        }

        if (value < range.Minimum || double.IsNaN(range.Minimum))
        {
            range.Minimum = value;
            changed = true;
        }

        return changed;
    }

    public static double Min(this double value, double otherValue)
    {
        return Math.Min(value, otherValue);
    }

    public static int Min(this int value, int otherValue)
    {
        return Math.Min(value, otherValue);
    }

    public static int Max(this int value, int otherValue)
    {
        return Math.Max(value, otherValue);
    }

    /// <summary>
    /// A NaN dimension in otherSize sets no limit in that dimension; (100,50) against (NaN,30)
    /// gives (100,30).
    /// </summary>
    public static Size Min(this Size thisSize, Size otherSize)
    {
        var width = double.IsNaN(otherSize.Width) ? thisSize.Width : otherSize.Width.Min(thisSize.Width);
        var height = double.IsNaN(otherSize.Height) ? thisSize.Height : otherSize.Height.Min(thisSize.Height);
        return new Size(width, height);
    }

    /// <summary>
    /// Zero, NaN and either infinity are replaced by normalizedValue.
    /// </summary>
    public static double Normalize(this double value, double normalizedValue)
    {
        return value.HasNonZeroValue() ? value : normalizedValue;
    }

    public static Size PlusEquals(this Size size, Size otherSize)
    {
        size.Width += otherSize.Width;
        size.Height += otherSize.Height;
        return size;
    }

    /// <summary>
    /// Keeps the smallest height in From and the largest in To; an empty sequence leaves both NaN.
    /// </summary>
    public static Range<double> RangeOfHeights(this IEnumerable<Size> sizes)
    {
        var heights = new Range<double>(double.NaN, double.NaN);
        foreach (var size in sizes)
        {
            if (size.Height > heights.To || double.IsNaN(heights.To))
            {
                heights.To = size.Height;
            }

            if (size.Height < heights.From || double.IsNaN(heights.From))
            {
                heights.From = size.Height;
            }
        }

        return heights;
    }

    /// <summary>
    /// Skips NaN widths, sums the rest into Value and divides by their count for the mean; widths
    /// 10, NaN and 30 give From 10, To 30 and a count of 2. With no usable width the mean is set to
    /// 0 while From and To stay NaN.
    /// </summary>
    public static Range<double> RangeOfWidths(this IEnumerable<Size> sizes)
    {
        var widths = new Range<double>(double.NaN, double.NaN);
        var count = 0;
        foreach (var size in sizes.Where(size => !size.Width.IsNaN()))
        {
            count++;
            widths.Value += size.Width;
            if (size.Width > widths.To || double.IsNaN(widths.To))
            {
                widths.To = size.Width;
            }

            if (size.Width < widths.From || double.IsNaN(widths.From))
            {
                widths.From = size.Width;
            }
        }
        widths.Value = count > 0 ? widths.Value / count : 0; // Average all the non NaN widths.

        return widths;
    }

    /// <summary>
    /// Away-from-zero is the default, so 2.5 gives 3 and -2.5 gives -3.
    /// </summary>
    public static int Round(this double value, MidpointRounding midpointRounding = MidpointRounding.AwayFromZero)
    {
        return (int)Math.Round(value, midpointRounding);
    }

    /// <summary>
    /// The ref receiver updates the caller's Size in place, and the height can only grow.
    /// </summary>
    public static void TakeMaxHeight(this ref Size size, double height)
    {
        size.Height = Math.Max(size.Height, height);
    }

    /// <summary>
    /// Both helpers go through TakeMaxSize, which starts from a zero Size, so an empty sequence
    /// gives 0 and the result is never below 0.
    /// </summary>
    public static double TakeMaxHeight(this IEnumerable<Size> sizes) => sizes.TakeMaxSize().Height;

    public static double TakeMaxWidth(this IEnumerable<Size> sizes) => sizes.TakeMaxSize().Width;

    /// <summary>
    /// Determines whether the value has no fractional part.
    /// </summary>
    /// <param name="value">The value to check.</param>
    /// <returns></returns>
    public static bool IsWholeNumber(this double value)
    {
        // value % 1 keeps the fractional part with the sign of value, hence Math.Abs; 3.0 passes
        // while 2.5 leaves 0.5 and fails. NaN and infinities give a NaN remainder and fail.
        return Math.Abs(value % 1) <= 4.94e-322;
    }
}
