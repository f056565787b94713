/*
 * A generic value range with a start, an end, a separate Value and a RangeKind that decides
 * whether each end counts as inside. First, From and Minimum are three names for the start, and
 * Last, To and Maximum are three names for the end. All comparisons go through the shared static
 * Comparer. Length works through dynamic subtraction, so it needs a T with a minus operator at run
 * time.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
// ReSharper disable StaticFieldInGenericType

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas
{
    public struct Range<T>
    {
        /// <summary>
        /// Set only in constructors and decides which ends Contains includes; it is
        /// InclusiveExclusive when not given.
        /// </summary>
        public readonly RangeKind Kind;
        private T first;
        private T last;
        private T value;
        /// <summary>
        /// One comparer per closed T, shared by every range of that T; replacing it changes
        /// Contains and Constrain for all of them.
        /// </summary>
        public static Comparer<T> Comparer = Comparer<T>.Default;

        public Range(T from, T to) : this(from, to, RangeKind.InclusiveExclusive) { }

        /// <summary>
        /// Value starts equal to from.
        /// </summary>
        public Range(T from, T to, RangeKind kind) : this(from, to, from, kind) { }

        /// <summary>
        /// : this() zero-initializes the fields first, which the struct needs before its property
        /// setters may be called.
        /// </summary>
        public Range(T from, T to, T value, RangeKind kind) : this()
        {
            First = from;
            Last = to;
            Value = value;
            Kind = kind;
        }

        public Range(Range<T> other)
            : this(other.From, other.To, other.Value, other.Kind)
        {
        }

        public Range<T> Clone()
        {
            return new Range<T>(this);
        }

        /// <summary>
        /// Clamps to the ends without regard to Kind. With From 2 and To 7, 1 gives 2, 9 gives 7
        /// and 5 stays 5; 7 also stays 7, even for an exclusive range.
        /// </summary>
        public T Constrain(T value)
        {
            var first = Comparer.Compare(value, From);
            var last = Comparer.Compare(value, To);
            return (first >= 0 ? last <= 0 ? value : Maximum : Minimum);
        }

        /// <summary>
        /// For Range&lt;int&gt;(2,7) with the default InclusiveExclusive, 2 is contained and 7 is
        /// not; Inclusive contains both, and Exclusive contains neither.
        /// </summary>
        public bool Contains(T value)
        {
            var min = Comparer.Compare(value, Minimum);
            var max = Comparer.Compare(value, Maximum);

            switch (Kind)
            {
                case RangeKind.Exclusive: return (min > 0 && max < 0);
                case RangeKind.ExclusiveInclusive: return (min > 0 && max <= 0);
                case RangeKind.Inclusive: return (min >= 0 && max <= 0);
                case RangeKind.InclusiveExclusive: return (min >= 0 && max < 0);
                default: throw new ArgumentOutOfRangeException();
            }
        }

        public T First
        {
            get
            {
                return first;
            }
            set
            {
                first = value;
            }
        }

        public T From
        {
            get
            {
                return First;
            }
            set
            {
                First = value;
            }
        }

        public bool In(T value)
        {
            return Contains(value);
        }

        public T Last
        {
            get
            {
                return last;
            }
            set
            {
                last = value;
            }
        }

        /// <summary>
        /// Evaluated through dynamic, so a T without a subtraction operator fails at run time
        /// rather than at compile time; for 2..7 the result is 5.
        /// </summary>
        public T Length
        {
            get
            {
                return (dynamic)To - From;
            }
        }

        public T Maximum
        {
            get
            {
                return Last;
            }
            set
            {
                Last = value;
            }
        }

        public T Minimum
        {
            get
            {
                return First;
            }
            set
            {
                First = value;
            }
        }

        public T Size
        {
            get
            {
                return Length;
            }
        }

        public T To
        {
            get
            {
                return Last;
            }
            set
            {
                Last = value;
            }
        }

        public override string ToString()
        {
            switch (Kind)
            {
                case RangeKind.Exclusive: return Range.FormatExclusive(First, Last, Value);
                case RangeKind.ExclusiveInclusive: return Range.FormatExclusiveInclusive(First, Last, Value);
                case RangeKind.Inclusive: return Range.FormatInclusive(First, Last, Value);
                case RangeKind.InclusiveExclusive: return Range.FormatInclusiveExclusive(First, Last, Value);
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Not checked against the ends, so it may lie outside the range.
        /// </summary>
        public T Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
