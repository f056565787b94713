using RangeKind = Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions.RangeKind;

namespace Dranetia.Phoenix.Common.Extensions.NumericExtensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using CollectionExtensions;

    public static class DoubleEx
    {
        public static double AbsoluteDifference(this double value, double otherValue)
        {
            return Math.Abs(value - otherValue);
        }

        public static Size AddToWidth(this Size size, double value)
        {
            size.Width += value;
            return size;
        }

        public static bool AllAreZero(params double[] args)
        {
            return args.All(IsZero);
        }

        public static bool AnyAreZero(params double[] args)
        {
            return args.Any(IsZero);
        }

        public static int Ceiling(this double value)
        {
            return (int)Math.Ceiling(value);
        }

        /// <summary>
        ///     Make sure the number meets the prescribed criteria. If the number does not qualify, the <see cref="validValue" />
        ///     will become substituted.
        /// </summary>
        /// <param name="value">Any number</param>
        /// <param name="predicate">Evaluates the number.</param>
        /// <param name="validValue">The acceptable value for the number.</param>
        /// <returns>
        ///     The value if the value is valid, otherwise the <see cref="validValue" />
        /// </returns>
        public static double EnsureValid(this double value, Func<double, bool> predicate, double validValue)
        {
            if (!predicate(value))
            {
                return validValue;
            }

            return value;
        }

        public static int Floor(this double value)
        {
            return (int)Math.Floor(value);
        }

        public static bool HasNonZeroValue(this double value)
        {
            return HasValue(value) && IsNotZero(value);
        }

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
            return value1 > value2 && !IsEqualTo(value1, value2);
        }

        public static bool IsGreaterThanOrEqual(this double value1, double value2)
        {
            return value1 > value2 || IsEqualTo(value1, value2);
        }

        public static bool IsLessThan(this double value1, double value2)
        {
            return value1 < value2 && !IsEqualTo(value1, value2);
        }

        /// <summary>
        ///     Checks whether a <see cref="Double" /> value <see cref="double.NaN" /> or not.
        /// </summary>
        /// <returns>true if <paramref name="value" />  is <see cref="double.NaN" />; otherwise, false.</returns>
        public static bool IsNaN(this double value)
        {
            return double.IsNaN(value);
        }

        /// <summary>
        ///     Returns <paramref name="value" /> if the value is not <see cref="double.NaN" />. Otherwise <paramref name="valueIfNaN" />.
        /// </summary>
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
            return !IsZero(value);
        }

        /// <summary>
        ///     Ensures that a value is greater than zero, otherwise of type default
        /// </summary>
        /// <typeparam name="T">A valid signed numeric type</typeparam>
        /// <param name="value">The signed value</param>
        /// <returns>If value is not positive, default of type, otherwise value.</returns>
        public static T EnsurePositive<T>(this T value)
        {
            if (Math.Sign((dynamic)value) != 1)
            {
                return default(T);
            }

            return value;
        }

        public static bool IsPositiveValue(this double value)
        {
            return HasNonZeroValue(value) && Math.Sign(value) == 1;
        }

        public static bool IsSpecialValue(this double value)
        {
            return double.IsNaN(value) || double.IsInfinity(value) || double.IsNegativeInfinity(value) ||
                   double.IsPositiveInfinity(value);
        }

        public static bool IsZero(this double value)
        {
            return Math.Abs(value - 0.0) < double.Epsilon;
        }

        public static bool MagnitudeIs(this double value, double otherValue)
        {
            return Math.Abs(value) > otherValue;
        }

        public static double Max(this double value, double otherValue)
        {
            return Math.Max(value, otherValue);
        }

        /// <summary>
        ///     Takes a collection of <see cref="Range{T}" /> where T is a <see cref="double" />,
        ///     and generates a new <see cref="Range{T}" /> that represents the extension of each.
        /// </summary>
        /// <returns>The extension of all the ranges given.</returns>
        public static Range<double> Extend(this IEnumerable<Range<double>> ranges)
        {
            var mergedRange = new Range<double>(double.NaN, double.NaN, RangeKind.Inclusive);
            ranges.ForEach(r => mergedRange.Extend(r));
            return mergedRange;
        }

        /// <summary>
        ///     Extends the current range to encompass the extremes of its current range
        ///     and the given range and returns whether the extension occurred.
        /// </summary>
        /// <returns>Whether the current range extended to include new extremes.</returns>
        public static bool Extend(this Range<double> range, Range<double> other)
        {
            var didExtend = false;
            if (other.Maximum > range.Maximum || IsNaN(range.Maximum))
            {
                range.Maximum = other.Maximum;
                didExtend = true;
            }

            if (other.Minimum < range.Minimum || IsNaN(range.Minimum))
            {
                range.Minimum = other.Minimum;
                didExtend = true;
            }

            return didExtend;
        }

        public static double Clamp(this double value, double min, double max)
        {
            if (value < min)
            {
                return min;
            }
            else if (value > max)
            {
                return max;
            }

            return value;
        }

        /// <summary>
        ///     Extends the current range to encompass the given value and returns whether the extension occurred.
        /// </summary>
        /// <returns>Whether the current range extended to include the value.</returns>
        public static bool Extend(this Range<double> range, double value)
        {
            var didExtend = false;
            if (value > range.Maximum || IsNaN(range.Maximum))
            {
                range.Maximum = value;
                didExtend = true;
            }

            if (value < range.Minimum || IsNaN(range.Minimum))
            {
                range.Minimum = value;
                didExtend = true;
            }

            return didExtend;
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

        public static Size Min(this Size thisSize, Size otherSize)
        {
            var width = otherSize.Width.IsNaN()
                ? thisSize.Width
                : Math.Min(otherSize.Width, thisSize.Width);
            var height = otherSize.Height.IsNaN()
                ? thisSize.Height
                : Math.Min(otherSize.Height, thisSize.Height);
            return new Size(width, height);
        }

        /// <summary>
        ///     Normalizes a number that might have errant or duplicative/invalid values
        ///     and returns it with a prescribed alternative to ensure it is meaningful.
        /// </summary>
        public static double Normalize(this double value, double normalizedValue)
        {
            return !value.HasNonZeroValue() ? normalizedValue : value;
        }

        /// <summary>
        ///     Adds the <paramref name="otherSize.Width" /> to the <paramref name="size.Width" /> and
        ///     the <paramref name="otherSize.Height" /> to the <paramref name="size.Height" /> and returns <paramref name="size" />.
        ///     <paramref name="otherSize.Width" /> and <paramref name="otherSize.Height" /> must not be <see cref="double.NaN" />.
        /// </summary>
        /// <returns>The <paramref name="size" /> after addition.</returns>
        public static Size PlusEquals(this Size size, Size otherSize)
        {
            size.Width += otherSize.Width;
            size.Height += otherSize.Height;
            return size;
        }

        /// <summary>
        ///     Calculates the range of height values for all the <see cref="Size" />s given.
        /// </summary>
        /// <returns>The <see cref="Range{T}" />of height values.</returns>
        public static Range<double> RangeOfHeights(this IEnumerable<Size> sizes)
        {
            var heightRange = new Range<double>(double.NaN, double.NaN, RangeKind.Inclusive);
            foreach (var size in sizes)
            {
                if (size.Height > heightRange.To || double.IsNaN(heightRange.To))
                {
                    heightRange.To = size.Height;
                }

                if (size.Height < heightRange.From || double.IsNaN(heightRange.From))
                {
                    heightRange.From = size.Height;
                }
            }

            return heightRange;
        }

        /// <summary>
        ///     Calculates the range of width values for all the <see cref="Size" />s given
        ///     which do not posses a <see cref="double.NaN" /> <see cref="Size.Width" /> property.
        /// </summary>
        /// <returns>The <see cref="Range{T}" />of width values.</returns>
        public static Range<double> RangeOfWidths(this IEnumerable<Size> sizes)
        {
            var widthRange = new Range<double>(double.NaN, double.NaN, RangeKind.Inclusive);
            var countOfNaN = 0;
            foreach (var size in sizes.Where(size => !size.Width.IsNaN()))
            {
                countOfNaN++;
                widthRange.Value += size.Width;
                if (size.Width > widthRange.To || double.IsNaN(widthRange.To))
                {
                    widthRange.To = size.Width;
                }

                if (size.Width < widthRange.From || double.IsNaN(widthRange.From))
                {
                    widthRange.From = size.Width;
                }
            }

            widthRange.Value = countOfNaN > 0 ? widthRange.Value / countOfNaN : 0;

            return widthRange;
        }

        public static int Round(this double value,
            MidpointRounding midpointRounding = MidpointRounding.AwayFromZero)
        {
            return (int)Math.Round(value, midpointRounding);
        }

        /// <summary>
        ///     Mutates the <see cref="Size.Height" /> to be the higher of itself or the <param name="height" />.
        /// </summary>
        public static void TakeMaxHeight(this ref Size size, double height)
        {
            size.Height = Math.Max(size.Height, height);
        }

        public static double TakeMaxHeight(this IEnumerable<Size> sizes)
        {
            return sizes.TakeMaxSize().Height;
        }

        public static double TakeMaxWidth(this IEnumerable<Size> sizes)
        {
            return sizes.TakeMaxSize().Width;
        }

        /// <summary>
        ///     Checks whether a number is a whole number by testing for a value with a remainder.
        /// </summary>
        public static bool IsWholeNumber(this double value)
        {
            return Math.Abs(value % 1) <= 4.94e-322;
        }
    }
}
