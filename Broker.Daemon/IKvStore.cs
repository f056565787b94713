using Broker.Daemon.Services.DataStore.Entities;

namespace Broker.Daemon.Services.DataStore.Services.KvStoreService;

public interface IKvStore
{
	Task<bool> Set(string key, string value, string scope = "global", bool isProtected = false, DateTimeOffset? expiresAt = null);

	Task<ConfigEntity?> Get(string key, string scope = "global");

	Task<bool> Delete(string key, string scope = "global");
}
