/*
 * Immutable span between two DateTime values, checked at construction, with inclusive containment
 * and overlap tests, value equality and a helper that fills in unspecified kinds. All comparisons
 * use ticks only, so a UTC and a local value are compared by their raw clock readings.
 * SpecifyKindIfUnspecified assigns a kind to unlabelled endpoints without moving them.
 */
using System;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions
{
    public readonly struct DateTimeRange : IEquatable<DateTimeRange>
    {
        /// <summary>
        /// A zero-length range, where start equals end, is allowed; an end before the start throws
        /// ArgumentException.
        /// </summary>
        public DateTimeRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;

            if (end < start)
            {
                throw new ArgumentException("Start must be less than or equal to End");
            }
        }

        public DateTime Start { get; }

        public DateTime End { get; }

        public TimeSpan Duration
        {
            get { return (End - Start); }
        }

        public bool Contains(DateTime dateTime)
        {
            return Start <= dateTime && End >= dateTime;
        }

        /// <summary>
        /// True when that range lies fully inside this one, endpoints included.
        /// </summary>
        public bool Contains(DateTimeRange that)
        {
            return this.Start <= that.Start && this.End >= that.End;
        }

        /// <summary>
        /// Ranges that only touch at one endpoint count as intersecting, for example 1–3 and 3–5.
        /// </summary>
        public bool Intersects(DateTimeRange that)
        {
            bool result =
                this.Start <= that.Start
                    ? this.End >= that.Start
                    : that.End >= this.Start;

            if (!result)
            {
                result =
                    this.End >= that.End
                        ? this.Start <= that.End
                        : that.Start <= this.End;
            }

            return result;
        }

        /// <summary>
        /// Only Unspecified endpoints change. SpecifyKind relabels them without shifting the clock
        /// time, and the constructor checks the result again.
        /// </summary>
        public DateTimeRange SpecifyKindIfUnspecified(DateTimeKind kind)
        {
            DateTime start = this.Start;
            DateTime end = this.End;

            if (this.Start.Kind == DateTimeKind.Unspecified)
            {
                start = DateTime.SpecifyKind(this.Start, kind);
            }

            if (this.End.Kind == DateTimeKind.Unspecified)
            {
                end = DateTime.SpecifyKind(this.End, kind);
            }

            return new DateTimeRange(start, end);
        }

        public override string ToString()
        {
            // Both ends are shown in local time; ToLocalTime treats Unspecified values as UTC.
            return string.Format("{0} - {1}", Start.ToLocalTime(), End.ToLocalTime());
        }

        public override bool Equals(object? obj)
        {
            if (obj is DateTimeRange r)
            {
                return Equals(r);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return Start.GetHashCode() + (End.GetHashCode() << 8);
        }

        /// <summary>
        /// The right operand is object, so comparing with anything that is not a DateTimeRange
        /// yields false for == and true for !=.
        /// </summary>
        public static bool operator ==(DateTimeRange range, object obj)
        {
            if (obj is DateTimeRange r)
            {
                return range.Equals(r);
            }

            return false;
        }

        public static bool operator !=(DateTimeRange range, object obj)
        {
            return !(obj is DateTimeRange range2 && range.Equals(range2));
        }

        public bool Equals(DateTimeRange that)
        {
            return this.Start.Equals(that.Start) && this.End.Equals(that.End);
        }

        /// <summary>
        /// Zero-length range at DateTime.MinValue.
        /// </summary>
        public static DateTimeRange MinValue = new DateTimeRange(DateTime.MinValue, DateTime.MinValue);
    }
}
