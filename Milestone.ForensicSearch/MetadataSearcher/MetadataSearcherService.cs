/*
 * Streams forensic search hits for one metadata source. A background task walks the recorded
 * metadata frames forward or backward across a time range and parses each frame's XML into
 * detected objects. It pushes one item per object into a subject. The subject's output is grouped
 * by object and camera with a three-second inactivity window, and items in each group are folded
 * together through Update. Query failures are held until the walk ends and then sent in place of
 * completion, while per-frame parse failures are only logged.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Xml.Linq;
using VideoOS.Platform;
using VideoOS.Platform.Data;
using Milestone.ForensicSearch.Services.MetadataSearcher.Types;
using Broker.Common.Services.MetadataParser;
using Broker.Common.Extensions;
using Broker.DaemonLib.Services.LogPipe;
using System.Threading.Tasks;
using System.Threading;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Broker.Common.Services.ConfigInfo;
using Broker.Common.Services.ConfigInfo.Types;
using Broker.Common.Types;

namespace Milestone.ForensicSearch.Services.MetadataSearcher
{
    internal sealed class MetadataSearcherService : IMetadataSearcherService
    {
        private readonly ILogPipeService<MetadataSearcherService> _logger;
        private readonly IMetadataParserService _metadataParser;
        private readonly IConfigInfoService _configInfo;

        public MetadataSearcherService(
            ILogPipeService<MetadataSearcherService> logger,
            IMetadataParserService metadataParser,
            IConfigInfoService configInfo)
        {
            _logger = logger;
            _metadataParser = metadataParser;
            _configInfo = configInfo;
        }

        public IObservable<MetadataObjectItem> GetResults(Item cameraItem, Item metadataItem, Guid sessionId, 
            DateTime from, DateTime to, bool ascendingSortOrder)
        {
            // The query runs on a thread-pool task for each subscription. Disposing the
            // subscription cancels the token, which stops the frame loop at its next check.
            return Observable.Create<MetadataObjectItem>((observer, token) => Task.Run(() =>
                RunQuery(cameraItem, metadataItem, sessionId, from, to, ascendingSortOrder, observer, token), token));
        }

        private void RunQuery(Item cameraItem, Item metadataItem, Guid sessionId, DateTime startTime, DateTime endTime,
            bool ascendingSortOrder, IObserver<MetadataObjectItem> observer, CancellationToken token)
        {
            // Both bounds are compared against frame.UtcTime, so they are converted first; the
            // range kept is [startTime, endTime).
            startTime = startTime.ToUniversalTime();
            endTime = endTime.ToUniversalTime();

            using var subject = new Subject<MetadataObjectItem>();
            Exception failure = null;

            // Items are keyed by object id and camera id. A later item with the same key is folded
            // into the held item through Update, which takes only its start result.
            using var _ = subject.GroupByInactivityWindowWithAggregation(
                x => new IntGuidKey(x.ObjectId, x.CameraId), 
                TimeSpan.FromSeconds(3), 
                (current, next) => {
                    current.Update(next.ObjectStart);
                }).Subscribe(
                    observer.OnNext,
                    observer.OnError,
                    () => { if (failure != null) observer.OnError(failure); else observer.OnCompleted(); });
            
            MetadataPlaybackSource src = null;

            try
            {
                // Ascending walks start at startTime and step with GetNext; descending walks start
                // at endTime and step with GetPrevious.
                var firstTime = ascendingSortOrder ? startTime : endTime;

                src = new MetadataPlaybackSource(metadataItem);
                src.Init();

                // This may return a frame earlier than firstTime, e.g. 09:59:58 for a start of
                // 10:00:00; the range checks below skip that frame when ascending.
                var data = src.GetAtOrBefore(firstTime);

                var brokerSettings = _configInfo.Get<BrokerSettings>("broker");
                FileStream debugMetadataStream = null;
                StreamWriter debugMetadataWriter = null;
                if (brokerSettings.System.EnableDebug)
                {
                    Directory.CreateDirectory(brokerSettings.System.DebugDirectory);
                    // Names are made file-safe and stripped of spaces. FileMode.Create overwrites
                    // the log from an earlier query for the same camera and metadata pair.
                    var debugMetadataFilename = $"ForensicSearchMetadata-{cameraItem.Name.ToValidFileName().RemoveSpaces()}-{metadataItem.Name.ToValidFileName().RemoveSpaces()}.log";
                    debugMetadataStream = new FileStream(Path.Combine(brokerSettings.System.DebugDirectory, debugMetadataFilename), FileMode.Create);
                    debugMetadataWriter = new StreamWriter(debugMetadataStream);
                }

                // Disposes the writer before its stream so buffered text reaches the file. As a
                // using variable, cleanup is disposed when the try block exits, including on
                // exception.
                using var cleanup = new ActionBlock(null, () => {
                    debugMetadataWriter?.Dispose();
                    debugMetadataStream?.Dispose();
                });

                // A null or invalid data ends the walk, and so does cancellation; in every case
                // the subject is still completed below.
                while (data?.Content.IsValid() == true && !token.IsCancellationRequested)
                {
                    var content = data.Content.GetMetadataStream();
                    if (!content.IsValid())
                    {
                        data = (ascendingSortOrder) ? src.GetNext() : src.GetPrevious();
                        continue;
                    }

                    var frame = content.GetFrame();
                    if (!frame.IsValid())
                    {
                        data = (ascendingSortOrder) ? src.GetNext() : src.GetPrevious();
                        continue;
                    }

                    // Below the lower bound, a descending walk has left the range for good, while
                    // an ascending walk has not reached it yet and moves on.
                    if (frame.UtcTime < startTime)
                    {
                        if (!ascendingSortOrder)
                            break;

                        data = (ascendingSortOrder) ? src.GetNext() : src.GetPrevious();
                        continue;
                    }

                    // endTime is exclusive: an ascending walk stops here, while a descending walk
                    // steps back toward the range.
                    if (frame.UtcTime >= endTime)
                    {
                        if (ascendingSortOrder)
                            break;

                        data = (ascendingSortOrder) ? src.GetNext() : src.GetPrevious();
                        continue;
                    }

                    try
                    {
                        // Malformed XML or a parser error skips only this frame, and the walk
                        // continues.
                        var xDocument = XDocument.Parse(data.Content.GetMetadataString().Trim());
                        var results = _metadataParser.Parse(xDocument);

                        if (brokerSettings.System.EnableDebug)
                        {
                            debugMetadataWriter.WriteLine(xDocument.ToString(SaveOptions.None));
                        }

                        // A parsed result may hold several objects, and each one becomes its own
                        // item tagged with the session and metadata item.
                        foreach (var o in results.SelectMany(x => x.Objects.Select(xx =>
                            new MetadataSearchResult(sessionId, metadataItem, xx))))
                        {
                            var item = new MetadataObjectItem(o);

                            subject.OnNext(item);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.LogError(ex, "Threw while parsing metadata");
                    }

                    data = (ascendingSortOrder) ? src.GetNext() : src.GetPrevious();
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Threw while GetResults");
                failure = ex;
            }

            // Runs on both the success and the failure path, because the catch above swallows the
            // exception.
            src?.Close();

            subject.OnCompleted();
        }
    }
}
