/*
 * Holds a login token with its expiry and works out validity afresh on every read.
 */
using System;
using Broker.Common.Extensions;

namespace Broker.ElevateAssistant.Types;

public record ElevateAuth(string Token, DateTimeOffset TokenExpiration)
{
    /// <summary>
    /// Rechecked against the current time on each access, so a token expiring 30 seconds from now
    /// already counts as invalid.
    /// </summary>
    public bool IsValid => Token.IsValid() && TokenExpiration > DateTimeOffset.UtcNow.AddMinutes(1);
}
