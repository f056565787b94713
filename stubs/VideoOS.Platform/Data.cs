// Stand-in for the host SDK (VideoOS.Platform.Data, .Live, .Metadata): events and recorded/live metadata kept in memory.
using VideoOS.Platform.Data;
using VideoOS.Platform.Metadata;

namespace VideoOS.Platform.Data
{
    public class EventSource
    {
        public FQID FQID { get; set; }
        public string Name { get; set; }
    }

    public class EventHeader
    {
        public string Message { get; set; }
        public EventSource Source { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class BaseEvent
    {
        public EventHeader EventHeader { get; set; }
    }

    /// <summary>One metadata packet: the XML as recorded and the time it was recorded at.</summary>
    public class MetadataContent(string metadata, DateTime utcTime)
    {
        public string GetMetadataString() => metadata;

        /// <summary>
        /// Does not parse the XML. For any non-blank string it returns a stream whose frame carries
        /// only the packet's time. The real SDK deserializes the metadata document into its frames
        /// and objects.
        /// </summary>
        public MetadataStream GetMetadataStream() => string.IsNullOrWhiteSpace(metadata) ? null : new MetadataStream(utcTime);
    }

    public class MetadataPlaybackData
    {
        public MetadataContent Content { get; set; }
        public DateTime DateTime { get; set; }
    }

    /// <summary>Plays back the metadata recorded for an item (see <see cref="Record"/>), moving by packet in time order.</summary>
    public class MetadataPlaybackSource(Item item)
    {
        private static readonly Dictionary<Guid, SortedList<DateTime, string>> Recordings = new();
        private KeyValuePair<DateTime, string>[] _packets = [];
        private int _index = -1;

        /// <summary>Stores a recorded packet for the item (what the recording server holds).</summary>
        public static void Record(Item item, DateTime utcTime, string metadataXml)
        {
            lock (Recordings)
            {
                if (!Recordings.TryGetValue(item.FQID.ObjectId, out var list))
                    Recordings[item.FQID.ObjectId] = list = new SortedList<DateTime, string>();
                list[utcTime.ToUniversalTime()] = metadataXml;
            }
        }

        public void Init()
        {
            lock (Recordings)
                _packets = Recordings.TryGetValue(item.FQID.ObjectId, out var list) ? list.ToArray() : [];
        }

        public MetadataPlaybackData GetAtOrBefore(DateTime time)
        {
            time = time.ToUniversalTime();
            _index = Array.FindLastIndex(_packets, x => x.Key <= time);
            if (_index < 0 && _packets.Length > 0) _index = 0;
            return Current();
        }

        public MetadataPlaybackData GetNext() => _index < _packets.Length ? Move(1) : null;

        public MetadataPlaybackData GetPrevious() => _index >= 0 ? Move(-1) : null;

        public void Close() => _packets = [];

        private MetadataPlaybackData Move(int step)
        {
            _index += step;
            return Current();
        }

        private MetadataPlaybackData Current() => _index >= 0 && _index < _packets.Length
            ? new MetadataPlaybackData { DateTime = _packets[_index].Key, Content = new MetadataContent(_packets[_index].Value, _packets[_index].Key) }
            : null;
    }
}

namespace VideoOS.Platform.Metadata
{
    public class MetadataStream(DateTime utcTime)
    {
        public Frame GetFrame() => new() { UtcTime = utcTime };
    }

    public class Frame
    {
        public DateTime UtcTime { get; set; }
    }
}

namespace VideoOS.Platform.Live
{
    public class MetadataLiveContent
    {
        public MetadataContent Content { get; set; }
    }

    public delegate void MetadataLiveContentHandler(MetadataLiveSource source, MetadataLiveContent content);

    /// <summary>Live metadata of an item; packets the device sends are handed in through <see cref="Publish"/>.</summary>
    public class MetadataLiveSource(Item item)
    {
        private static readonly List<MetadataLiveSource> Running = new();

        public event MetadataLiveContentHandler LiveContentEvent;

        public bool LiveModeStart { get; set; }

        public static void Publish(Item item, string metadataXml)
        {
            MetadataLiveSource[] targets;
            lock (Running) targets = Running.Where(x => x.LiveModeStart && x._item.Equals(item)).ToArray();
            var content = new MetadataLiveContent { Content = new MetadataContent(metadataXml, DateTime.UtcNow) };
            foreach (var source in targets)
                source.LiveContentEvent?.Invoke(source, content);
        }

        private readonly Item _item = item;

        public void Init()
        {
            lock (Running) Running.Add(this);
        }

        public void Close()
        {
            lock (Running) Running.Remove(this);
        }
    }
}
