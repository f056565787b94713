namespace Broker.Daemon.Services.DataStore.Services.DbInitializerService;

public interface IDbInitializer
{
	Task EnsureInitializedAsync(AppDbContext dbContext, CancellationToken token = default);
}

/// <summary>
/// Creates the database and its table on the first call; later calls return at once.
/// </summary>
internal sealed class DbInitializer : IDbInitializer
{
	private readonly SemaphoreSlim _lock = new(1, 1);

	private bool _isInitialized;

	public async Task EnsureInitializedAsync(AppDbContext dbContext, CancellationToken token = default)
	{
		if (_isInitialized) return;

		await _lock.WaitAsync(token);
		try
		{
			if (!_isInitialized)
			{
				await dbContext.Database.EnsureCreatedAsync(token);
				_isInitialized = true;
			}
		}
		finally
		{
			_lock.Release();
		}
	}
}
