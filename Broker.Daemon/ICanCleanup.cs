namespace Broker.Daemon.Services.DataStore.Types;

public interface ICanCleanup
{
	/// <summary>
	/// Removes at most <paramref name="batchSize" /> expired entries and returns how many went.
	/// </summary>
	Task<int> CleanupExpired(int batchSize, CancellationToken token);
}
