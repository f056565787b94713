/*
 * Stores scoped key-value settings in a database through Entity Framework Core, and hides expired
 * entries from readers. Each public method normalizes its inputs, opens its own short-lived
 * context from the factory, and runs the initializer before any query. Set upserts by key and
 * scope and recovers once from a lost update or a failed save. CleanupExpired removes the entries
 * that expire first, in batches. Every exception is logged and turned into false, null or the
 * count reached so far.
 */
using Broker.Daemon.Extensions;
using Broker.Daemon.Services.DataStore.Entities;
using Broker.Daemon.Services.DataStore.Services.DbInitializerService;
using Broker.Daemon.Services.DataStore.Types;
using Microsoft.EntityFrameworkCore;

namespace Broker.Daemon.Services.DataStore.Services.KvStoreService;

/// <summary>
/// Keeps no state between calls, so each call works only with the context it creates itself.
/// </summary>
internal sealed class EfKvStore(
	ILogger<EfKvStore> logger,
	IDbInitializer databaseInitializer,
	IDbContextFactory<AppDbContext> dbContextFactory) : IKvStore, ICanCleanup
{
	private readonly ILogger<EfKvStore> _logger = logger;

	private readonly IDbInitializer _databaseInitializer = databaseInitializer;

	private readonly IDbContextFactory<AppDbContext> _dbContextFactory = dbContextFactory;

	public async Task<bool> Set(string key, string value, string scope = "global", bool isProtected = false, DateTimeOffset? expiresAt = null)
	{
		var wasSuccessful = false;

		try
		{
			// Normalizing happens before any database work, so a bad key or value throws here and
			// the outer catch makes Set return false.
			var normalizedKey = NormalizeKey(key);
			var normalizedScope = NormalizeScope(scope);
			var normalizedValue = NormalizeValue(value);
			var normalizedExpiry = NormalizeExpiration(expiresAt);

			await using var dbContext = await _dbContextFactory.CreateDbContextAsync();
			await _databaseInitializer.EnsureInitializedAsync(dbContext);

			var existingConfig = await dbContext.ConfigEntries
			                                    .SingleOrDefaultAsync(x => x.Key == normalizedKey && x.Scope == normalizedScope);

			// When IsValid rejects the lookup result, the pair is treated as new and inserted.
			if (!existingConfig.IsValid())
			{
				await dbContext.ConfigEntries.AddAsync(new()
				{
					Key = normalizedKey,
					Scope = normalizedScope,
					Value = normalizedValue,
					IsProtected = isProtected,
					ExpiresAt = normalizedExpiry
				});
			}
			else
			{
				// If nothing would change, Set returns true without writing anything.
				if (existingConfig.HasSameMutableState(new()
				{
					Key = normalizedKey,
					Scope = normalizedScope,
					Value = normalizedValue,
					IsProtected = isProtected,
					ExpiresAt = normalizedExpiry
				}))
				{
					_logger.LogDebug("Set detected no changes for key {Key} in scope {Scope}, skipping update.", normalizedKey, normalizedScope);

					return true;
				}

				existingConfig.ExpiresAt = normalizedExpiry;
				existingConfig.Value = normalizedValue;
				existingConfig.IsProtected = isProtected;
			}

			try
			{
				var rowsAffected = await dbContext.SaveChangesAsync();
				if (rowsAffected == 0)
				{
					// The row was deleted by another process. Retry as an insert.
					_logger.LogDebug("Set detected lost update, retrying as insert.");

					// Clearing the tracker drops the stale tracked entity, so that only the new
					// insert is saved.
					dbContext.ChangeTracker.Clear();
					await dbContext.ConfigEntries.AddAsync(new()
					{
						Key = normalizedKey,
						Scope = normalizedScope,
						Value = normalizedValue,
						IsProtected = isProtected,
						ExpiresAt = normalizedExpiry
					});

					rowsAffected = await dbContext.SaveChangesAsync();
				}

				wasSuccessful = rowsAffected > 0;
			}
			catch (DbUpdateException ex)
			{
				_logger.LogDebug(ex, "Retrying Set due to concurrency conflict.");

				// Recovers once: it clears the tracker, reads the row again, then updates it or
				// inserts it. A second failure goes to the outer catch and yields false.
				dbContext.ChangeTracker.Clear();

				var configEntry = await dbContext.ConfigEntries
				                                 .SingleOrDefaultAsync(x => x.Key == normalizedKey && x.Scope == normalizedScope);

				if (!configEntry.IsValid())
				{
					await dbContext.ConfigEntries.AddAsync(new()
					{
						Key = normalizedKey,
						Scope = normalizedScope,
						Value = normalizedValue,
						IsProtected = isProtected,
						ExpiresAt = normalizedExpiry
					});
				}
				else
				{
					configEntry.ExpiresAt = normalizedExpiry;
					configEntry.Value = normalizedValue;
					configEntry.IsProtected = isProtected;
				}

				var rowsAffected = await dbContext.SaveChangesAsync();
				if (rowsAffected == 0)
				{
					dbContext.ChangeTracker.Clear();

					await dbContext.ConfigEntries.AddAsync(new()
					{
						Key = normalizedKey,
						Scope = normalizedScope,
						Value = normalizedValue,
						IsProtected = isProtected,
						ExpiresAt = normalizedExpiry
					});

					rowsAffected = await dbContext.SaveChangesAsync();
				}

				wasSuccessful = rowsAffected > 0;
			}
		}
		catch (Exception e)
		{
			_logger.LogError(e, "Threw while Set");
		}

		return wasSuccessful;
	}

	public async Task<ConfigEntity?> Get(string key, string scope = "global")
	{
		ConfigEntity? entity = null;

		try
		{
			var normalizedKey = NormalizeKey(key);
			var normalizedScope = NormalizeScope(scope);
			// A stored expiry equal to this instant counts as expired. CleanupExpired only removes
			// expiries strictly earlier than its own time, so such a row stays hidden but is not
			// deleted until a later run.
			var utcNow = DateTime.UtcNow;

			await using var dbContext = await _dbContextFactory.CreateDbContextAsync();
			await _databaseInitializer.EnsureInitializedAsync(dbContext);

			// Returns null when the entry is missing, expired or unreadable.
			entity = await dbContext.ConfigEntries
			                        .AsNoTracking()
			                        .Where(x => x.Key == normalizedKey && x.Scope == normalizedScope)
			                        .Where(x => !x.ExpiresAt.HasValue || x.ExpiresAt > utcNow)
			                        .SingleOrDefaultAsync();
		}
		catch (Exception e)
		{
			_logger.LogError(e, "Threw while Get");
		}

		return entity;
	}

	public async Task<bool> Delete(string key, string scope = "global")
	{
		var success = false;

		try
		{
			var normalizedKey = NormalizeKey(key);
			var normalizedScope = NormalizeScope(scope);

			await using var dbContext = await _dbContextFactory.CreateDbContextAsync();
			await _databaseInitializer.EnsureInitializedAsync(dbContext);

			// Deletes in the database without loading the row, so false means nothing matched,
			// including a key that was never stored.
			var rowsAffected = await dbContext.ConfigEntries
			                                  .Where(x => x.Key == normalizedKey && x.Scope == normalizedScope)
			                                  .ExecuteDeleteAsync();

			success = rowsAffected > 0;
		}
		catch (Exception e)
		{
			_logger.LogError(e, "Threw while Delete");
		}

		return success;
	}

	public async Task<int> CleanupExpired(int batchSize, CancellationToken token)
	{
		var deletedCount = 0;

		try
		{
			var now = DateTime.UtcNow;

			await using var dbContext = await _dbContextFactory.CreateDbContextAsync(token);
			await _databaseInitializer.EnsureInitializedAsync(dbContext, token);

			// Collects at most batchSize ids, earliest expiry first, so repeated runs clear the
			// backlog oldest first. A batchSize of 0 finds no ids and returns 0.
			var ids = await dbContext.ConfigEntries
			                         .Where(x => x.ExpiresAt != null && x.ExpiresAt < now)
			                         .OrderBy(x => x.ExpiresAt)
			                         .Select(x => x.Id)
			                         .Take(batchSize)
			                         .ToListAsync(token);

			if (ids.Count is 0)
			{
				return deletedCount;
			}

			// Deletes by the collected ids rather than by expiry again, so one call removes at
			// most batchSize rows.
			deletedCount = await dbContext.ConfigEntries
			                              .Where(x => ids.Contains(x.Id))
			                              .ExecuteDeleteAsync(token);
		}
		catch (Exception e)
		{
			// Cancellation is also caught here, so a cancelled run returns the count reached so
			// far instead of throwing.
			_logger.LogError(e, "Threw while CleanupExpired");
		}

		return deletedCount;
	}

	private static string NormalizeKey(string key)
	{
		if (!key.IsValid()) throw new ArgumentException("The key is required.", nameof(key));

		// Trimming comes before the length check, so "  abc  " is stored as "abc", and surrounding
		// whitespace does not count toward the 200 limit.
		var normalizedKey = key.Trim();
		if (normalizedKey.Length > 200)
		{
			throw new ArgumentOutOfRangeException(nameof(key), "The key length must be 200 characters or fewer.");
		}

		return normalizedKey;
	}

	private static string NormalizeScope(string scope)
	{
		// A scope that IsValid rejects falls back to "global", so such a scope and "global" refer
		// to the same entries.
		if (!scope.IsValid()) return "global";
		return scope.Trim();
	}

	private static string NormalizeValue(string value)
	{
		if (!value.IsValid()) throw new ArgumentNullException(nameof(value));
		// The value is stored untrimmed, unlike the key and the scope.
		return value;
	}

	private static DateTime? NormalizeExpiration(DateTimeOffset? expiresAt)
	{
		if (!expiresAt.HasValue)
		{
			return null;
		}

		// Stores the expiry as UTC, so 14:00 at +02:00 is stored as 12:00 and compares directly
		// with DateTime.UtcNow in the queries.
		return expiresAt.Value.UtcDateTime;
	}
}
