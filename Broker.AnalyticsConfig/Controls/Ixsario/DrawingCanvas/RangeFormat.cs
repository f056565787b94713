namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas
{
    /// <summary>
    /// Text of a <see cref="Range{T}" /> in interval notation: ( ) for open ends, [ ] for closed
    /// ones, and the current value between the bounds when there is one.
    /// </summary>
    public static class Range
    {
        public static string Format(object from, object to, char open, char close, object value = null)
        {
            return value == null
                ? string.Format("{0}{1:N0} : {2:N0}{3}", open, from, to, close)
                : string.Format("{0}{1:N0} - {2:N0} - {3:N0}{4}", open, from, value, to, close);
        }

        public static string FormatExclusive(object from, object to, object value = null) => Format(from, to, '(', ')', value);

        public static string FormatExclusiveInclusive(object from, object to, object value = null) => Format(from, to, '(', ']', value);

        public static string FormatInclusive(object from, object to, object value = null) => Format(from, to, '[', ']', value);

        public static string FormatInclusiveExclusive(object from, object to, object value = null) => Format(from, to, '[', ')', value);
    }
}
