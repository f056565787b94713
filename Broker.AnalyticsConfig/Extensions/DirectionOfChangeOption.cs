/*
 * Carries one direction choice; equality needs both ApiValue and Translation to match, so equal
 * numbers with different texts differ.
 */
namespace Broker.AnalyticsConfig.Extensions;

public record struct DirectionOfChangeOption(int ApiValue, string Translation);
