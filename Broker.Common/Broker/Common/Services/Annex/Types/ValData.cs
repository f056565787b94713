/*
 * One packet of VAL data as it arrived from the camera's annex endpoint.
 */
namespace Broker.Common.Services.Annex.Types
{
    public record ValData(byte[] Data);
}
