using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace Broker.Daemon.Services.DataStore.Entities;

/// <summary>
/// One stored value, unique per key and scope. ExpiresAt is UTC; null never expires.
/// </summary>
[Index(nameof(Key), nameof(Scope), IsUnique = true)]
public class ConfigEntity
{
	public int Id { get; set; }

	[MaxLength(200)]
	public string Key { get; set; } = string.Empty;

	public string Scope { get; set; } = "global";

	public string Value { get; set; } = string.Empty;

	public bool IsProtected { get; set; }

	public DateTime? ExpiresAt { get; set; }
}
