/*
 * Cloud-service credentials; IsValid is true only when both User and Password pass IsValid, which
 * also marks them non-null.
 */
using System.Diagnostics.CodeAnalysis;

using Broker.Common.Extensions;

namespace Broker.Common.Services.Elevate.Types;

public record ElevateEndpointInfo(string User, string Password)
{
    [MemberNotNullWhen(true, nameof(User), nameof(Password))]
    public bool IsValid => User.IsValid() && Password.IsValid();
}
