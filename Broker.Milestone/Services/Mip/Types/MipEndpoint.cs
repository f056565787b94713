/*
 * Base class for MIP items reached through a network endpoint. Subclasses set the address and
 * credentials. IsValid is true only when both the address and the username pass IsValid, and the
 * attribute then tells the compiler that both are non-null.
 */
using System;
using Broker.Common.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Broker.Common.Extensions;

namespace Broker.Milestone.Services.Mip.Types;

public abstract class MipEndpoint : MipItem, IHasEndpoint
{
  public virtual Uri EndpointAddress { get; protected set; }
  public virtual string EndpointUsername { get; protected set; }
  public virtual string EndpointPassword { get; protected set; }

  [MemberNotNullWhen(returnValue: true, nameof(EndpointAddress), nameof(EndpointUsername))]
  public bool IsValid => EndpointAddress.IsValid() && EndpointUsername.IsValid();
}
