using System.Diagnostics.CodeAnalysis;
using Broker.Daemon.Services.DataStore.Entities;

namespace Broker.Daemon.Extensions;

public static class Extensions
{
	public static bool IsValid<T>([NotNullWhen(true)] this T? self) where T : class
	{
		return self != null;
	}

	public static bool IsValid([NotNullWhen(true)] this string? self)
	{
		return !string.IsNullOrWhiteSpace(self);
	}

	/// <summary>
	/// Compares what Set may change: the value, the protected flag and the expiry.
	/// </summary>
	public static bool HasSameMutableState(this ConfigEntity self, ConfigEntity other)
	{
		return self.Value == other.Value && self.IsProtected == other.IsProtected && self.ExpiresAt == other.ExpiresAt;
	}
}
