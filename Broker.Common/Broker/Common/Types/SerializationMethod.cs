namespace Broker.Common.Types
{
    /// <summary>
    /// How a proxied call's result is serialized (see IUtilitiesService).
    /// </summary>
    public enum SerializationMethod
    {
        Xml,
        Json,
        JsonTypeSpecific
    }
}
