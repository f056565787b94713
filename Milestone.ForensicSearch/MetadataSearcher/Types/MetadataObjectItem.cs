/*
 * Holds one detected object's track across metadata frames. It starts from a single search result
 * that is both start and end, and Update widens the track and appends each result to the object's
 * stream.
 */
using System;
using Broker.Common.Services.MetadataParser.Types;
using Prism.Mvvm;

namespace Milestone.ForensicSearch.Services.MetadataSearcher.Types
{
    internal sealed class MetadataObjectItem
    {
        public MetadataObjectItem(MetadataSearchResult objectStart)
        {
            ObjectStart = objectStart ?? throw new ArgumentNullException(nameof(objectStart));
            ObjectEnd = ObjectStart;

            ObjectStream = new MetadataObjectStream(this);
            ObjectStream.Append(ObjectStart);
        }

        public MetadataSearchResult ObjectStart { get; private set; }
        public MetadataSearchResult ObjectEnd { get; private set; }
        public MetadataObjectStream ObjectStream { get; }

        /// <summary>
        /// The id and the camera come from the current start result, which Update may replace.
        /// </summary>
        public int ObjectId => ObjectStart.MetadataObject.ObjectId;
        public Guid CameraId => ObjectStart.Item.FQID.ObjectId;

        public DateTime StartTime => ObjectStart.UtcTime;
        public DateTime EndTime => ObjectEnd.UtcTime;

        public void Update(MetadataSearchResult newerResult)
        {
            SetNewerResult(newerResult);

            ObjectStream.Append(newerResult);
        }

        private void SetNewerResult(MetadataSearchResult newerResult)
        {
            // A later time becomes the end, and an equal or earlier time becomes the start. For
            // example, with a start of 10:00:00, an update at 10:00:01 sets the end, while an
            // update at 09:59:59 sets the start.
            if (newerResult.UtcTime > ObjectStart.UtcTime)
                ObjectEnd = newerResult;
            else
                ObjectStart = newerResult;
        }
    }
}
