/*
 * Groups the four settings needed to reach an annex endpoint.
 */
namespace Broker.Common.Services.Annex.Types
{
  /// <summary>
  /// Equality compares all four members, and the properties remain settable.
  /// </summary>
  public record struct AnnexEndpointInfo(string Host, ushort Port, string Username, string Password);
}
