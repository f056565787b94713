/*
 * Stores Min and Max of one type as given, without ordering them.
 */
namespace Broker.AnalyticsConfig.Models.Unity.Types;

internal record struct RangeValue<T>(T Min, T Max);
