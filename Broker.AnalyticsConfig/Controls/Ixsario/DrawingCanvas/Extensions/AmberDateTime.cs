namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions
{
    /// <summary>
    /// Represents the range of a time period.
    /// </summary>
    public enum RangeKind
    {
        /// <summary>
        /// Uses '< to a >'.
        /// </summary>
        Exclusive,

        /// <summary>
        /// Uses '< to a]'.
        /// </summary>
        ExclusiveInclusive,

        /// <summary>
        /// Uses '[ to a]'.
        /// </summary>
        Inclusive,

        /// <summary>
        /// Uses '[ to a >'.
        /// </summary>
        InclusiveExclusive
    }

    /// <summary>
    /// Represents and amount of time measured in either
    /// seconds, minutes, or hours.
    /// </summary>
    public enum TruncateType
    {
        /// <summary>
        /// The time is measured in seconds.
        /// </summary>
        WHOLE_SECONDS,

        /// <summary>
        /// The time is measured in minutes.
        /// </summary>
        WHOLE_MINUTES,

        /// <summary>
        /// The time is measured in hours.
        /// </summary>
        WHOLE_HOURS
    }
}
