// Stand-in for the host SDK (Genetec.Sdk): report queries answered from the stand-in Engine's directory.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Genetec.Sdk.Entities;
using Genetec.Sdk.Queries;
using Genetec.Sdk.Queries.Video;

namespace Genetec.Sdk
{
    internal class ReportManager : IReportManager
    {
        private readonly Engine _engine;

        public ReportManager(Engine engine) => _engine = engine;

        public ReportQuery CreateReportQuery(ReportType reportType) => reportType switch
        {
            ReportType.Configuration => new EntityConfigurationQuery(_engine),
            ReportType.VideoThumbnail => new VideoThumbnailQuery(_engine),
            _ => null
        };
    }
}

namespace Genetec.Sdk.Queries
{
    public enum StringSearchMode { Exact, Contains }

    public class QueryResult
    {
        public bool Success { get; init; }
        public DataTable Data { get; init; }
        public string Error { get; init; }
    }

    public abstract class ReportQuery
    {
        protected ReportQuery(Engine engine) => Engine = engine;

        protected Engine Engine { get; }

        public int QueryTimeout { get; set; }

        public QueryResult Query(int timeout = 0)
        {
            try
            {
                return new QueryResult { Success = true, Data = Execute() };
            }
            catch (Exception e)
            {
                return new QueryResult { Error = e.Message };
            }
        }

        public IAsyncResult BeginQuery(AsyncCallback callback, object state)
        {
            var task = Task.Factory.StartNew(_ => Query(QueryTimeout), state);
            if (callback != null) task.ContinueWith(t => callback(t));
            return task;
        }

        public QueryResult EndQuery(IAsyncResult asyncResult) => ((Task<QueryResult>)asyncResult).Result;

        protected abstract DataTable Execute();
    }

    /// <summary>Lists entity ids (column "Guid") by type and name, in directory order.</summary>
    public class EntityConfigurationQuery : ReportQuery
    {
        internal EntityConfigurationQuery(Engine engine) : base(engine) { }

        public Dictionary<EntityType, byte[]> EntityTypeFilter { get; } = new();
        public string Name { get; set; }
        public StringSearchMode NameSearchMode { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int MaximumResultCount { get; set; }

        protected override DataTable Execute()
        {
            IEnumerable<Entity> found = Engine.Entities.Where(e =>
                (EntityTypeFilter.Count == 0 || EntityTypeFilter.ContainsKey(e.EntityType)) &&
                (string.IsNullOrEmpty(Name) || (NameSearchMode == StringSearchMode.Exact
                    ? string.Equals(e.Name, Name, StringComparison.OrdinalIgnoreCase)
                    : e.Name?.IndexOf(Name, StringComparison.OrdinalIgnoreCase) >= 0)));
            if (MaximumResultCount > 0) found = found.Take(MaximumResultCount);
            if (PageSize > 0) found = found.Skip(Math.Max(Page - 1, 0) * PageSize).Take(PageSize);

            var table = new DataTable();
            table.Columns.Add("Guid", typeof(Guid));
            foreach (var entity in found) table.Rows.Add(entity.Guid);
            return table;
        }
    }
}

namespace Genetec.Sdk.Queries.Video
{
    /// <summary>Returns, per requested range, up to count recorded frames of the camera as thumbnails.</summary>
    public class VideoThumbnailQuery : ReportQuery
    {
        private readonly List<(Guid Camera, DateTime Start, DateTime End, int Count, Guid Context)> _ranges = new();

        internal VideoThumbnailQuery(Engine engine) : base(engine) { }

        /// <summary>
        /// This stub discards the width and returns frames at their recorded size. The Genetec SDK
        /// scales each thumbnail to the width passed in.
        /// </summary>
        public void AddTimestampRange(Guid camera, DateTime start, DateTime end, int count, int width, Guid context) =>
            _ranges.Add((camera, start, end, count, context));

        protected override DataTable Execute()
        {
            var table = new DataTable();
            table.Columns.Add("Camera", typeof(Guid));
            table.Columns.Add("Timestamp", typeof(DateTime));
            table.Columns.Add("Thumbnail", typeof(byte[]));
            table.Columns.Add("Context", typeof(Guid));
            foreach (var range in _ranges)
            {
                if (Engine.GetEntity(range.Camera) is not Camera camera) continue;
                foreach (var frame in camera.RecordedFrames.Where(f => f.Key >= range.Start && f.Key <= range.End).Take(range.Count))
                    table.Rows.Add(range.Camera, frame.Key, frame.Value, range.Context);
            }
            return table;
        }
    }
}
