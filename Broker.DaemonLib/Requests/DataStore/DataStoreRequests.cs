/*
 * Data store request payloads: the set and delete requests extend the get request, so each one
 * carries a Key and a Scope that defaults to "global".
 */
namespace Broker.DaemonLib.Requests.DataStore;

public class BaseDataStoreGetRequest : BaseRequest
{
    public string Key { get; set; } = string.Empty;

    public string Scope { get; set; } = "global";
}

public class BaseDataStoreSetRequest : BaseDataStoreGetRequest
{
    public string Value { get; set; } = string.Empty;

    public bool IsProtected { get; set; }

    public DateTimeOffset? ExpiresAt { get; set; }
}

public class BaseDataStoreDeleteRequest : BaseDataStoreGetRequest
{
}
