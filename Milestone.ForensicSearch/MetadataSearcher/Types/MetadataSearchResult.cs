using System;
using Broker.Common.Services.MetadataParser.Types;
using VideoOS.Platform;

namespace Milestone.ForensicSearch.Services.MetadataSearcher.Types
{
    /// <summary>
    /// Represents a search result from a camera's metadata channel.
    /// </summary>
    internal sealed class MetadataSearchResult
    {
        public MetadataSearchResult(Guid sessionId, Item item, MetadataObject metadataObject)
        {
            SessionId = sessionId;
            Item = item ?? throw new ArgumentNullException(nameof(item));
            MetadataObject = metadataObject ?? throw new ArgumentNullException(nameof(metadataObject));
        }

        /// <summary>
        /// Id of the search session that this search item was found in.
        /// </summary>
        public Guid SessionId { get; }

        /// <summary>
        /// The item that has been searched for results.
        /// </summary>
        public Item Item { get; }

        /// <summary>
        /// Metadata object returned from a provider.
        /// </summary>
        public MetadataObject MetadataObject { get; }

        /// <summary>
        /// Time of the matching occurrence
        /// </summary>
        public DateTime UtcTime => MetadataObject.Frame.UtcTime;
    }
}
