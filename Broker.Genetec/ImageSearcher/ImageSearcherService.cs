/*
 * Fetches one thumbnail per video object from the security platform's video thumbnail report and
 * pairs each thumbnail with its video object. It adds one timestamp range per object to a single
 * query, then races the query against a one-minute limit combined with the caller's token. Each
 * range is tagged with the object's Id so returned rows can be matched back. Any failure is logged
 * and whatever images were collected so far are returned, so callers never see an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.DaemonLib.Services.LogPipe;
using Genetec.Sdk;
using Genetec.Sdk.Queries.Video;

namespace Broker.Genetec.Services.ImageSearcher
{
    internal class ImageSearcherService : IImageSearcherService
    {
        private const string Thumbnail = "Thumbnail";
        private const string Context = "Context";
        private readonly ILogPipeService<ImageSearcherService> _logger;

        public ImageSearcherService(ILogPipeService<ImageSearcherService> logger)
        {
            _logger = logger;
        }

        public async Task<IReadOnlyList<Types.ImageData>> GetSnapshots(
            IEngine engine,
            IEnumerable<Types.VideoObject> videoObjects,
            CancellationToken token)
        {
            var result = new List<Types.ImageData>();
            try
            {
                // The caller's token or a one-minute timer, whichever fires first, cancels this
                // linked source.
                using var cts = CancellationTokenSource.CreateLinkedTokenSource(
                    token,
                    new CancellationTokenSource(TimeSpan.FromMinutes(1)).Token);

                if (engine.ReportManager.CreateReportQuery(ReportType.VideoThumbnail) is VideoThumbnailQuery query
                    && query.IsValid())
                {
                    query.QueryTimeout = Convert.ToInt32(TimeSpan.FromMinutes(1).TotalMilliseconds);
                    foreach (var video in videoObjects)
                        query.AddTimestampRange(
                            video.CameraId,
                            video.StartTime,
                            video.EndTime,
                            1,
                            800,
                            video.Id);


                    // Task.Factory.FromAsync wraps the query's Begin/End pair so it can be awaited
                    // alongside the cancellable delay below.
                    var queryTask = Task.Factory.FromAsync(
                        query.BeginQuery(null, null),
                        query.EndQuery);
                    // The infinite delay completes only when the linked token cancels, so WhenAny
                    // returns on query completion, caller cancellation or the one-minute limit.
                    await Task.WhenAny(queryTask, Task.Delay(System.Threading.Timeout.Infinite, cts.Token));
                    // On timeout or cancellation an empty list is returned and the query's
                    // eventual result is discarded.
                    if (!queryTask.IsCompleted)
                        return result;
                    var queryResponse = await queryTask;

                    // A response that finished just as cancellation fired is also discarded.
                    if (!cts.IsCancellationRequested
                        && queryResponse.IsValid()
                        && queryResponse.Success)
                        foreach (DataRow row in queryResponse.Data.Rows)
                        {
                            if (row[Thumbnail] is not byte[] buffer || buffer.Length == 0)
                                continue;
                            // The Context column is matched against the Id each range was tagged
                            // with; a non-Guid value throws here and is handled by the catch
                            // below.
                            var eventId = (Guid)row[Context];
                            var video = videoObjects.FirstOrDefault(x => x.Id == eventId);
                            if (!video.IsValid()) continue;
                            // Only the first thumbnail per video object is kept.
                            if (result.Any(i => i.VideoObject.Id == video.Id)) continue;
                            result.Add(new Types.ImageData(video, buffer));
                        }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Threw while GetSnapshots");
            }

            return result;
        }
    }
}
