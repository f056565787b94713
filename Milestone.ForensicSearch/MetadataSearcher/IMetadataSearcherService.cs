using System;
using Milestone.ForensicSearch.Services.MetadataSearcher.Types;
using VideoOS.Platform;

namespace Milestone.ForensicSearch.Services.MetadataSearcher
{
    /// <summary>
    /// Reads the metadata recorded for a camera between two times and reports each object it saw, once it has left the scene.
    /// </summary>
    internal interface IMetadataSearcherService
    {
        IObservable<MetadataObjectItem> GetResults(Item video, Item metaDataItem, Guid sessionId,
            DateTime from, DateTime to, bool ascendingSortOrder);
    }
}
