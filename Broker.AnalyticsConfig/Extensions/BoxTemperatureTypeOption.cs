/*
 * Carries one box temperature choice; as a non-readonly record struct its properties stay
 * settable, and default holds 0 and null.
 */
namespace Broker.AnalyticsConfig.Extensions;

public record struct BoxTemperatureTypeOption(int ApiValue, string Translation);
