/*
 * Gives platform items an identity made of their object id and server id. Hashing and both Equals
 * overloads use that same pair, so two items that are equal also hash alike.
 */
using System;

using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

using VideoOS.Platform;

namespace Broker.Milestone.Services.Mip.Types
{
    public abstract class MipItem : IEquatable<MipItem>
    {
        protected readonly ILogPipeService<MipItem> _logger;

        public abstract Guid ObjectId { get; }

        public abstract ServerId ServerId { get; }

        protected MipItem()
        {
            _logger = Utilities.CreateLogger<MipItem>();
        }

        public override int GetHashCode()
        {
            return HashCodeHelper.Combine(ObjectId, ServerId);
        }

        public override bool Equals(object obj)
        {
            // The as cast turns any object that is not a MipItem into null before it reaches the
            // typed overload.
            return Equals(obj as MipItem);
        }

        public bool Equals(MipItem other)
        {
            return EqualityHelper.EqualsAll(this, other, x => x?.ObjectId, x => x?.ServerId);
        }
    }
}
