/*
 * Pairs an int with a Guid; the record struct compares both fields, and its hash combines both.
 */
using Broker.Common.Types;
using System;

namespace Milestone.ForensicSearch.Services.MetadataSearcher.Types;

internal readonly record struct IntGuidKey(int Id, Guid Guid)
{
    public override int GetHashCode() => HashCodeHelper.Combine(new object[] { Id, Guid });
}
