/*
 * Data store response payloads: a get answer returns the entry's key, scope, value, protection
 * flag and expiry, a set answer is empty, and a delete answer reports a match.
 */
namespace Broker.DaemonLib.Responses.DataStore;

public class BaseDataStoreGetResponse
{
    public string Key { get; set; } = string.Empty;

    public string Scope { get; set; } = "global";

    public string Value { get; set; } = string.Empty;

    public bool IsProtected { get; set; }

    public DateTimeOffset? ExpiresAt { get; set; }
}

public class BaseDataStoreSetResponse
{
}

public class BaseDataStoreDeleteResponse
{
    /// <summary>
    /// False when no entry matched.
    /// </summary>
    public bool Deleted { get; set; }
}
