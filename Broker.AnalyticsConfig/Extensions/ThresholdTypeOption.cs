/*
 * Carries one threshold type choice: the value sent to the camera and its display text.
 */
namespace Broker.AnalyticsConfig.Extensions;

public record struct ThresholdTypeOption(int ApiValue, string Translation);
