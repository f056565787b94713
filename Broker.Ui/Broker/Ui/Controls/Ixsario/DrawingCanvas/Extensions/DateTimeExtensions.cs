/*
 * Date and time helpers: elapsed-time checks against the current UTC time, truncation to whole
 * units, ordering and inclusive range tests, and formatting through a DateTimeFormatInfo that
 * always carries a Gregorian calendar, even when the culture's default calendar is another one.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Converts startTime to UTC first, treating an Unspecified kind as local. The test is
        /// strict: for a start of 10:00 UTC and a 5-minute duration it is true at 10:06 but false
        /// at exactly 10:05.
        /// </summary>
        public static bool HasDurationElapsed(this DateTime startTime, TimeSpan duration)
        {
            DateTime now = DateTime.UtcNow;
            DateTime startTimeUtc = startTime.ToUniversalTime();

            return now.Subtract(duration) > startTimeUtc;
        }

        public static void ThrowIfNotUtc(this DateTime dateTime)
        {
            if (dateTime.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("DateTime.Kind must be DateTimeKind.Utc.");
            }
        }

        /// <summary>
        /// Subtracts the remainder of the ticks modulo the unit. For example, 10:17:45.3 with
        /// WHOLE_MINUTES drops 45.3 s and gives 10:17:00. AddTicks keeps the Kind, and any other
        /// enum value returns the input unchanged.
        /// </summary>
        public static DateTime Truncate(this DateTime dateTime, TruncateType type)
        {
            TimeSpan timeSpanToTruncate = type switch
            {
                TruncateType.WHOLE_SECONDS => TimeSpan.FromSeconds(1),
                TruncateType.WHOLE_MINUTES => TimeSpan.FromMinutes(1),
                TruncateType.WHOLE_HOURS => TimeSpan.FromHours(1),
                _ => TimeSpan.Zero
            };

            return timeSpanToTruncate == TimeSpan.Zero
                ? dateTime
                : dateTime.AddTicks(-(dateTime.Ticks % timeSpanToTruncate.Ticks));
        }

        /// <summary>
        /// On equal values both Max and Min return dt1. The comparisons use ticks only and ignore
        /// Kind.
        /// </summary>
        public static DateTime Max(DateTime dt1, DateTime dt2)
        {
            return dt1 < dt2 ? dt2 : dt1;
        }

        public static DateTime Min(DateTime dt1, DateTime dt2)
        {
            return dt1 > dt2 ? dt2 : dt1;
        }

        /// <summary>
        /// Both bounds are inclusive and may be given in either order, so IsBetween(t, 5pm, 3pm)
        /// gives the same result as IsBetween(t, 3pm, 5pm).
        /// </summary>
        public static bool IsBetween(this DateTime dateTime, DateTime time1, DateTime time2)
        {
            DateTime start = time1, end = time2;

            if (time1 >= time2)
            {
                end = time1;
                start = time2;
            }

            return dateTime >= start && dateTime <= end;
        }

        public static DateTimeFormatInfo GetDateFormat(this CultureInfo culture)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            // A culture whose default calendar is already Gregorian has its own DateTimeFormat
            // returned directly, without a copy.
            if (culture.Calendar is GregorianCalendar)
            {
                return culture.DateTimeFormat;
            }

            GregorianCalendar result = null;
            // Takes the first Gregorian optional calendar, but switches to one of the Localized
            // type if the loop finds it.
            foreach (GregorianCalendar calendar in culture.OptionalCalendars.OfType<GregorianCalendar>())
            {
                if (result == null)
                {
                    result = calendar;
                }

                if (calendar.CalendarType == GregorianCalendarTypes.Localized)
                {
                    result = calendar;
                    break;
                }
            }

            DateTimeFormatInfo dtfi;

            if (result == null)
            {
                // Cloning gives a writable DateTimeFormatInfo, so assigning Calendar leaves the
                // shared culture untouched. When the culture offers no Gregorian option, the
                // invariant culture is the fallback.
                dtfi = ((CultureInfo)CultureInfo.InvariantCulture.Clone()).DateTimeFormat;
                dtfi.Calendar = new GregorianCalendar();
            }
            else
            {
                dtfi = ((CultureInfo)culture.Clone()).DateTimeFormat;
                dtfi.Calendar = result;
            }

            return dtfi;
        }

        public static string ToUtcString(this DateTime dateTime)
        {
            dateTime = dateTime.ToUniversalTime();
            // The "o" round-trip format gives ISO 8601 with seven fractional digits and, since the
            // value is now UTC, a trailing Z.
            return dateTime.ToString("o");
        }

        public static string ToGeneralLongTimeString(this DateTime dateTime)
        {
            return dateTime.ToString("G", GetDateFormat(CultureInfo.CurrentCulture));
        }

        public static bool IsMinimumUnixDateTime(this DateTime dateTime)
        {
            // DateTime.Equals compares ticks only, so midnight on 1 January 1970 matches whatever
            // its Kind is.
            return dateTime.Equals(new DateTime(1970, 1, 1));
        }
    }
}
