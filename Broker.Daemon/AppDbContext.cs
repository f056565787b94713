using Broker.Daemon.Services.DataStore.Entities;
using Microsoft.EntityFrameworkCore;

namespace Broker.Daemon.Services.DataStore;

public class AppDbContext(DbContextOptions<AppDbContext> options) : DbContext(options)
{
	public DbSet<ConfigEntity> ConfigEntries => Set<ConfigEntity>();
}
