/*
 * An immutable set of three device feature flags; two records are equal when all three flags
 * match.
 */
namespace Broker.ElevateAssistant.Types;

public record ElevateCapabilities(bool HasFirmwareUpdate, bool HasPpe, bool HasVfd);
