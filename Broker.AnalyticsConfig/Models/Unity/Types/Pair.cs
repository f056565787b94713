/*
 * Bundles two values, possibly of different types, into one value compared member by member.
 */
namespace Broker.AnalyticsConfig.Models.Unity.Types;

internal record struct Pair<T, T2>(T Value, T2 Value2);
