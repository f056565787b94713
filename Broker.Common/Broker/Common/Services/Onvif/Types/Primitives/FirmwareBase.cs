namespace Broker.Common.Services.Onvif.Types.Primitives;

/// <summary>
/// The analytics firmware family of a camera, told by the rule types its rule engine supports.
/// </summary>
public enum FirmwareBase
{
    Unknown,
    Welneria,
    Unity,
    AirCommand
}
