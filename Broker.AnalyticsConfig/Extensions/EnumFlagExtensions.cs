/*
 * Widens any enum value to ulong, combines the bits with or, and-not or xor, and converts back
 * with Enum.ToObject, so one generic path serves every flags enum.
 */
using System;

namespace Broker.AnalyticsConfig.Extensions;

/// <summary>
/// Sets, clears and flips the bits of a flags enum value.
/// </summary>
internal static class EnumFlagExtensions
{
    public static T AddFlag<T>(this T self, T flag) where T : struct, Enum => FromBits<T>(Bits(self) | Bits(flag));

    public static T RemoveFlag<T>(this T self, T flag) where T : struct, Enum => FromBits<T>(Bits(self) & ~Bits(flag));

    /// <summary>
    /// Example: 0b0101 toggled with 0b0011 gives 0b0110.
    /// </summary>
    public static T ToggleFlag<T>(this T self, T flag) where T : struct, Enum => FromBits<T>(Bits(self) ^ Bits(flag));

    private static ulong Bits<T>(T value) where T : struct, Enum => Convert.ToUInt64(value);

    private static T FromBits<T>(ulong bits) where T : struct, Enum => (T)Enum.ToObject(typeof(T), bits);
}
