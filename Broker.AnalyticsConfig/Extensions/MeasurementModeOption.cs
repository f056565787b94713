/*
 * Carries one measurement mode choice and deconstructs into (ApiValue, Translation) for pattern
 * matching or tuple-style assignment.
 */
namespace Broker.AnalyticsConfig.Extensions;

public record struct MeasurementModeOption(int ApiValue, string Translation);
