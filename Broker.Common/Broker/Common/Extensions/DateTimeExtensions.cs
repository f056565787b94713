using System;

namespace Broker.Common.Extensions;

/// <summary>
/// Unix time of a date: whole seconds since 1970-01-01 UTC.
/// </summary>
public static class DateTimeExtensions
{
    public static long ToEpochTimestamp(this DateTime self) => new DateTimeOffset(self.ToUniversalTime()).ToUnixTimeSeconds();
}
