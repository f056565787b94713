/*
 * Describes a bounded interval of ordered values, marks which ends are open, and carries a current
 * value alongside. The static Range class builds Range<T> instances and renders them in bracket
 * notation. Range<T>.ToString calls back into those Format helpers and picks the brackets from
 * Kind. Bounds are stored only in First and Last; From and Minimum alias First, and To and Maximum
 * alias Last, so setting any alias changes the same bound. Ordering checks go through the shared
 * static Comparer for T.
 */
using System;
using System.Collections.Generic;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions {
    public static class Range {
        /// <summary>
        /// Create uses the three-argument constructor, so Value starts equal to from.
        /// </summary>
        public static Range<T> Create<T>(T from, T to, RangeKind kind = RangeKind.Inclusive) {
            return new Range<T>(from, to, kind);
        }

        public static Range<T> Exclusive<T>(T from, T? to = null, T? value = null) where T : struct {
            return InternalCreate<T>(RangeKind.Exclusive, from, to, value);
        }

        public static Range<T> ExclusiveInclusive<T>(T from, T? to = null, T? value = null) where T : struct {
            return InternalCreate<T>(RangeKind.ExclusiveInclusive, from, to, value);
        }

        /// <summary>
        /// N0 prints numbers with group separators and no decimals. ToString always passes Value,
        /// so for non-nullable value types the three-part form is produced: in a culture that uses
        /// commas, Inclusive(1000, 2000) renders as [1,000 - 1,000 - 2,000].
        /// </summary>
        public static string Format(object from, object to, char open, char close, object value = null) {
            if (value == null)
                return string.Format("{0}{1:N0} : {2:N0}{3}", open, from, to, close);
            return string.Format("{0}{1:N0} - {2:N0} - {3:N0}{4}", open, from, value, to, close);
        }

        public static string FormatExclusive(object from, object to, object value = null) {
            return Format(from, to, '(', ')', value);
        }

        public static string FormatExclusiveInclusive(object from, object to, object value = null) {
            return Format(from, to, '(', ']', value);
        }

        public static string FormatInclusive(object from, object to, object value = null) {
            return Format(from, to, '[', ']', value);
        }

        public static string FormatInclusiveExclusive(object from, object to, object value = null) {
            return Format(from, to, '[', ')', value);
        }

        public static Range<T> Inclusive<T>(T from, T? to = null, T? value = null) where T : struct {
            return InternalCreate<T>(RangeKind.Inclusive, from, to, value);
        }

        public static Range<T> InclusiveExclusive<T>(T from, T? to = null, T? value = null) where T : struct {
            return InternalCreate<T>(RangeKind.InclusiveExclusive, from, to, value);
        }

        /// <summary>
        /// With one argument, the given value becomes the upper bound, and the lower bound and
        /// Value take default(T): Range.Inclusive(5) for int gives From 0, To 5 and Value 0. With
        /// two arguments, Value falls back to from when it is not supplied.
        /// </summary>
        private static Range<T> InternalCreate<T>(RangeKind kind, T from, T? to = null, T? value = null)
            where T : struct {
            return to.HasValue
                ? new Range<T>(from, to.Value, value.GetValueOrDefault(from), kind)
                : new Range<T>(default, from, default, kind);
        }
    }

    public struct Range<T> {
        public static Comparer<T> Comparer = Comparer<T>.Default;
        public readonly RangeKind Kind;

        /// <summary>
        /// Two bounds alone give a half-open range: new Range&lt;int&gt;(0, 10) contains 0 but not
        /// 10.
        /// </summary>
        public Range(T from, T to)
            : this(from, to, RangeKind.InclusiveExclusive) {
        }

        public Range(T from, T to, RangeKind kind)
            : this(from, to, from, kind) {
        }

        public Range(T from, T to, T value, RangeKind kind) {
            First = from;
            Last = to;
            Value = value;
            Kind = kind;
        }

        public Range(Range<T> other)
            : this(other.From, other.To, other.Value, other.Kind) {
        }

        public readonly Range<T> Clone() {
            return new Range<T>(this);
        }

        /// <summary>
        /// Clamps to From and To regardless of Kind, so an open end still returns the bound itself:
        /// with bounds 0 and 10, 15 gives 10 and -3 gives 0.
        /// </summary>
        public readonly T Constrain(T value) {
            var lower = Comparer.Compare(value, From);
            var higher = Comparer.Compare(value, To);

            return lower >= 0 && higher <= 0 ? value : lower < 0 ? Minimum : Maximum;
        }

        /// <summary>
        /// Any Kind outside the four named members throws ArgumentOutOfRangeException.
        /// </summary>
        public readonly bool Contains(T value) {
            var minSide = Comparer.Compare(value, Minimum);
            var maxSide = Comparer.Compare(value, Maximum);

            return Kind switch {
                RangeKind.Exclusive => minSide > 0 && maxSide < 0,
                RangeKind.ExclusiveInclusive => minSide > 0 && maxSide <= 0,
                RangeKind.Inclusive => minSide >= 0 && maxSide <= 0,
                RangeKind.InclusiveExclusive => minSide >= 0 && maxSide < 0,
                _ => throw new ArgumentOutOfRangeException(),
            };
        }

        public T First { readonly get; set; }

        public T From {
            readonly get => First;
            set => First = value;
        }

        public readonly bool In(T value) {
            return Contains(value);
        }

        public T Last { readonly get; set; }

        /// <summary>
        /// Subtraction is bound at run time through dynamic, so T needs a usable minus operator; a
        /// range from 3 to 10 gives 7.
        /// </summary>
        public readonly T Length => (T)((dynamic)To - From);

        public T Maximum {
            readonly get => Last;
            set => Last = value;
        }

        public T Minimum {
            readonly get => First;
            set => First = value;
        }

        public readonly T Size => Length;

        public T To {
            readonly get => Last;
            set => Last = value;
        }

        public override readonly string ToString() {
            return Kind switch {
                RangeKind.Exclusive => Range.FormatExclusive(First, Last, Value),
                RangeKind.ExclusiveInclusive => Range.FormatExclusiveInclusive(First, Last, Value),
                RangeKind.Inclusive => Range.FormatInclusive(First, Last, Value),
                RangeKind.InclusiveExclusive => Range.FormatInclusiveExclusive(First, Last, Value),
                _ => throw new ArgumentOutOfRangeException(),
            };
        }

        public T Value { readonly get; set; }
    }
}
