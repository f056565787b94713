/*
 * Describes a span of values with an optional current value: Range<T> stores from, to and value
 * plus a RangeKind that decides which ends are open, and compares through the shared Comparer. The
 * static Range class builds ranges of structs, in which a single argument becomes the upper bound
 * over a default(T) lower bound. It also writes interval text in which a parenthesis marks an open
 * end and a square bracket a closed one. ToString picks the bracket pair from Kind.
 */
using System;
using System.Collections.Generic;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Dranetia.Phoenix.Common.Extensions
{
    public static class Range
    {
        /// <summary>
        /// Defaults to Inclusive and starts the value at from.
        /// </summary>
        public static Range<T> Create<T>(T from, T to, RangeKind kind = RangeKind.Inclusive)
        {
            return new Range<T>(from, to, kind);
        }

        public static Range<T> Exclusive<T>(T from, T? to = null, T? value = null) where T : struct
        {
            return InternalCreate(RangeKind.Exclusive, from, to, value);
        }

        public static Range<T> ExclusiveInclusive<T>(T from, T? to = null, T? value = null) where T : struct
        {
            return InternalCreate(RangeKind.ExclusiveInclusive, from, to, value);
        }

        /// <summary>
        /// N0 prints numbers with group separators and no decimals in the current culture, so from
        /// 1 and to 2500 with brackets [ ] give "[1 : 2,500]" in an English culture, or "[1 - 7 -
        /// 2,500]" with value 7.
        /// </summary>
        public static string Format(object from, object to, char open, char close, object value = null)
        {
            if (value == null)
                return String.Format("{0}{1:N0} : {2:N0}{3}", open, from, to, close);
            return String.Format("{0}{1:N0} - {2:N0} - {3:N0}{4}", open, from, value, to, close);
        }

        public static string FormatExclusive(object from, object to, object value = null)
        {
            return Format(from, to, '(', ')', value);
        }

        public static string FormatExclusiveInclusive(object from, object to, object value = null)
        {
            return Format(from, to, '(', ']', value);
        }

        public static string FormatInclusive(object from, object to, object value = null)
        {
            return Format(from, to, '[', ']', value);
        }

        public static string FormatInclusiveExclusive(object from, object to, object value = null)
        {
            return Format(from, to, '[', ')', value);
        }

        public static Range<T> Inclusive<T>(T from, T? to = null, T? value = null) where T : struct
        {
            return InternalCreate(RangeKind.Inclusive, from, to, value);
        }

        public static Range<T> InclusiveExclusive<T>(T from, T? to = null, T? value = null) where T : struct
        {
            return InternalCreate(RangeKind.InclusiveExclusive, from, to, value);
        }

        /// <summary>
        /// With to supplied, the range runs from from to to and value falls back to from; with to
        /// null, from becomes the upper bound and both the lower bound and value are default(T), so
        /// Inclusive(10) spans 0 to 10 with value 0 and any value passed is ignored.
        /// </summary>
        private static Range<T> InternalCreate<T>(RangeKind kind, T from, T? to = null, T? value = null) where T : struct
        {
            return to != null
                ? new Range<T>(from, to.Value, value.GetValueOrDefault(from), kind)
                : new Range<T>(default(T), from, default(T), kind);
        }
    }

    /// <summary>
    /// A mutable struct: changes made through a copy, such as an element read out of a collection
    /// or a value passed by value, do not reach the original.
    /// </summary>
    public struct Range<T>
    {
        /// <summary>
        /// One static comparer per T, shared by every range of that T; replacing it changes all
        /// their comparisons.
        /// </summary>
        public static Comparer<T> Comparer = Comparer<T>.Default;
        public readonly RangeKind Kind;
        private T _from;
        private T _to;
        private T _value;


        /// <summary>
        /// Defaults to InclusiveExclusive, whereas Range.Create defaults to Inclusive.
        /// </summary>
        public Range(T from, T to) : this(from, to, RangeKind.InclusiveExclusive)
        {
        }

        public Range(T from, T to, RangeKind kind) : this(from, to, from, kind)
        {
        }

        public Range(T from, T to, T value, RangeKind kind)
        {
            _from = from;
            _to = to;
            _value = value;
            Kind = kind;
        }

        /// <summary>
        ///     Create a copy of an existing range.
        /// </summary>
        public Range(Range<T> other) : this(other.From, other.To, other.Value, other.Kind)
        {
        }

        public Range<T> Clone()
        {
            return new Range<T>(this);
        }

        /// <summary>
        ///     Constrains the given value to the range.
        /// </summary>
        /// <param name="value">The value to constrain.</param>
        /// <returns>A value constrained to the range.</returns>
        public T Constrain(T value)
        {
            // Clamps to From and To whatever the Kind, so an open end is still returned as is: 0
            // to 10 constrains 12 to 10 and -3 to 0. The lower bound is checked first.
            var f = Comparer.Compare(value, From);
            var t = Comparer.Compare(value, To);
            if (f < 0)
                return Minimum;
            if (t > 0)
                return Maximum;
            return value;
        }

        /// <summary>
        ///     Test if value is contained in the range.
        /// </summary>
        /// <param name="value">The value to test with.</param>
        /// <returns><c>true</c> if the value is contained in the range, <c>false</c> otherwise.</returns>
        public bool Contains(T value)
        {
            // For 0 to 10, InclusiveExclusive contains 0 but not 10, and Exclusive contains
            // neither; a Kind outside the four names throws.
            var f = Comparer.Compare(value, From);
            var t = Comparer.Compare(value, To);
            switch (Kind)
            {
                case RangeKind.Exclusive:
                    return f > 0 && t < 0;
                case RangeKind.ExclusiveInclusive:
                    return f > 0 && t <= 0;
                case RangeKind.Inclusive:
                    return f >= 0 && t <= 0;
                case RangeKind.InclusiveExclusive:
                    return f >= 0 && t < 0;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        ///     The start of the range.
        /// </summary>
        public T First
        {
            get { return _from; }
            set { _from = value; }
        }

        /// <summary>
        ///     The start of the range.
        /// </summary>
        /// <seealso cref="First" />
        public T From
        {
            get { return _from; }
            set { _from = value; }
        }

        /// <summary>
        ///     Test if value is contained in the range.
        /// </summary>
        /// <param name="value">The value to test with.</param>
        /// <returns><c>true</c> if the value is contained in the range, <c>false</c> otherwise.</returns>
        /// <seealso cref="Contains" />
        public bool In(T value)
        {
            return Contains(value);
        }

        /// <summary>
        ///     The end of the range.
        /// </summary>
        public T Last
        {
            get { return _to; }
            set { _to = value; }
        }

        /// <summary>
        ///     The length of the range.
        /// </summary>
        public T Length
        {
            // Subtracts through dynamic binding at run time, so T must support subtraction with a
            // result convertible back to T, or the call throws; 3 to 10 gives 7.
            get { return (dynamic)To - From; }
        }

        /// <summary>
        /// First, From and Minimum all read and write _from, and Last, To and Maximum all use _to.
        /// </summary>
        public T Maximum
        {
            get { return _to; }
            set { _to = value; }
        }

        public T Minimum
        {
            get { return _from; }
            set { _from = value; }
        }

        public T Size
        {
            get { return Length; }
        }

        /// <summary>
        ///     The end of the range.
        /// </summary>
        /// <seealso cref="Last" />
        public T To
        {
            get { return _to; }
            set { _to = value; }
        }

        /// <summary>
        /// For a value-type T the boxed value is never null, so the text always includes the value,
        /// as in "[0 - 0 - 10]".
        /// </summary>
        public override string ToString()
        {
            switch (Kind)
            {
                case RangeKind.Exclusive:
                    return Range.FormatExclusive(_from, _to, _value);
                case RangeKind.ExclusiveInclusive:
                    return Range.FormatExclusiveInclusive(_from, _to, _value);
                case RangeKind.Inclusive:
                    return Range.FormatInclusive(_from, _to, _value);
                case RangeKind.InclusiveExclusive:
                    return Range.FormatInclusiveExclusive(_from, _to, _value);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
