// Stand-in for the host SDK (VideoOS.Platform.Search and sub-namespaces): search agent and result bases, filters, filter values and configurations.
using System.Threading;
using System.Windows.Controls;
using VideoOS.Platform.Search;
using VideoOS.Platform.Search.FilterConfigurations;
using VideoOS.Platform.Search.FilterValues;
using VideoOS.Platform.Search.Results;
using VideoOS.Platform.UI.Controls;

namespace VideoOS.Platform.Search
{
    public enum SearchSortOrder { TimeAscending, TimeDescending, ObjectNameAscending, ObjectNameDescending }

    public class SearchScope { }

    public class SearchInput
    {
        public Guid SessionId { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public IEnumerable<Item> Items { get; set; } = [];
        public SearchSortOrder SortOrder { get; set; }
    }

    public abstract class SearchFilterCategory
    {
        public string Name { get; protected set; }
        public IEnumerable<SearchFilter> SearchFilters { get; protected set; }
    }

    public abstract class SearchFilter
    {
        public Guid Id { get; protected set; }
        public string Name { get; protected set; }
        public string Description { get; protected set; }
        public bool MultipleValuesAllowed { get; protected set; }
        public bool UsesScopeItems { get; protected set; }
        public abstract FilterValueBase CreateValue();
        public abstract FilterConfigurationBase GetFilterConfiguration();
        public abstract void ResetValue(FilterValueBase value);
    }

    /// <summary>The filter values the user has set, per filter.</summary>
    public class SearchCriteria
    {
        private readonly Dictionary<SearchFilter, List<FilterValueBase>> _values = new();

        public FilterValueBase AddFilterValue(SearchFilter filter)
        {
            var value = filter.CreateValue();
            lock (_values)
            {
                if (!_values.TryGetValue(filter, out var list)) _values[filter] = list = new List<FilterValueBase>();
                list.Add(value);
            }
            return value;
        }

        public void ClearFilterValues(SearchFilter filter)
        {
            lock (_values) _values.Remove(filter);
        }

        public IEnumerable<FilterValueBase> GetFilterValues(SearchFilter filter)
        {
            // Returns a copy, so values added after the call do not show up in the array the
            // caller holds.
            lock (_values) return _values.TryGetValue(filter, out var list) ? list.ToArray() : [];
        }
    }

    public class SearchResultsReadyEventArgs(Guid sessionId, IEnumerable<SearchResultData> results) : EventArgs
    {
        public Guid SessionId { get; } = sessionId;
        public IReadOnlyList<SearchResultData> Results { get; } = results.ToList();
    }

    /// <summary>One search pane's search; the host starts searches on it and listens for results.</summary>
    public abstract class SearchDefinition(SearchScope searchScope)
    {
        public event EventHandler<SearchResultsReadyEventArgs> SearchResultsReadyEvent;

        public SearchScope SearchScope { get; } = searchScope;
        public SearchCriteria SearchCriteria { get; } = new();

        /// <summary>
        /// Does nothing in this stub, as does Close.
        /// </summary>
        public virtual void Init() { }
        public virtual void Close() { }

        /// <summary>What the host calls to run a search (on its own worker thread).</summary>
        public void StartSearch(SearchInput searchInput, CancellationToken cancellationToken) => Search(searchInput, cancellationToken);

        protected abstract void Search(Guid sessionId, DateTime from, DateTime to, IEnumerable<Item> items, CancellationToken cancellationToken);

        protected virtual void Search(SearchInput searchInput, CancellationToken cancellationToken) =>
            Search(searchInput.SessionId, searchInput.From, searchInput.To, searchInput.Items, cancellationToken);

        protected void FireSearchResultsReadyEvent(Guid sessionId, IEnumerable<SearchResultData> results) =>
            SearchResultsReadyEvent?.Invoke(this, new SearchResultsReadyEventArgs(sessionId, results));
    }

    public abstract class SearchAgentPlugin
    {
        public abstract Guid Id { get; protected set; }
        public abstract string Name { get; protected set; }
        public abstract SearchFilterCategory SearchFilterCategory { get; protected set; }
        public virtual void Init() { }
        public virtual void Close() { }
        public abstract SearchDefinition CreateSearchDefinition(SearchScope searchScope);
    }

    public static class SearchResultUserControlTypes
    {
        /// <summary>
        /// Fixed identifier that every result gets by default, so a result shows with this control
        /// type unless a plug-in sets another.
        /// </summary>
        public static readonly Guid Video = new("8E5B3F4B-0E51-4F5C-9D55-7C9C7C5D9B01");
    }

    /// <summary>One search hit; the host shows it with the control of <see cref="SearchResultUserControlType"/>.</summary>
    public abstract class SearchResultData(Guid id)
    {
        public Guid Id { get; } = id;
        public Item Item { get; set; }
        public string Title { get; set; }
        public DateTime BeginTime { get; set; }
        public DateTime TriggerTime { get; set; }
        public DateTime EndTime { get; set; }
        public IEnumerable<Item> RelatedItems { get; set; } = [];
        public Guid SearchResultUserControlType { get; set; } = SearchResultUserControlTypes.Video;

        public Task<ICollection<ResultProperty>> GetProperties(CancellationToken token) => GetPropertiesAsync(token);

        protected virtual Task<ICollection<ResultProperty>> GetPropertiesAsync(CancellationToken token) =>
            Task.FromResult<ICollection<ResultProperty>>([]);

        protected virtual Task<ICollection<BoundingShape>> GetBoundingShapesAsync(DateTime time, CancellationToken cancellationToken) =>
            Task.FromResult<ICollection<BoundingShape>>([]);

        protected virtual Task<ICollection<SearchResultDataMetadataObjects>> GetMetadataObjectsAsync(CancellationToken cancellationToken) =>
            Task.FromResult<ICollection<SearchResultDataMetadataObjects>>([]);
    }

    /// <summary>Shows one search result; the host calls <see cref="Init"/> with the result.</summary>
    public class SearchResultUserControl : UserControl
    {
        /// <summary>
        /// Does nothing in this stub; a result control shows its result only if it overrides this.
        /// </summary>
        public virtual void Init(SearchResultData searchResultData) { }
    }

    /// <summary>Edits one filter value; the host sets <see cref="FilterValue"/> before showing it.</summary>
    public class SearchFilterEditControl : UserControl
    {
        public FilterValueBase FilterValue { get; set; }
    }

    /// <summary>Supplies the custom result and filter controls of a search plug-in.</summary>
    public abstract class SearchUserControlsPlugin
    {
        public abstract Guid Id { get; protected set; }
        public abstract string Name { get; protected set; }
        public abstract IEnumerable<Guid> SearchResultUserControlTypes { get; protected set; }
        public abstract IEnumerable<Type> SearchFilterConfigurationTypes { get; protected set; }
        /// <summary>
        /// Gives null unless overridden, so a plug-in that does not override these two methods
        /// supplies no result or filter controls.
        /// </summary>
        public virtual SearchResultUserControl CreateSearchResultUserControl(Guid searchResultUserControlType) => null;
        public virtual SearchFilterEditControl CreateSearchFilterEditControl(FilterConfigurationBase filterConfiguration) => null;
    }
}

namespace VideoOS.Platform.Search.FilterCategories
{
    public class OtherSearchFilterCategory : SearchFilterCategory
    {
        public OtherSearchFilterCategory(string name, System.Drawing.Icon icon, IEnumerable<SearchFilter> filters)
        {
            Name = name;
            Icon = icon;
            SearchFilters = filters;
        }

        public OtherSearchFilterCategory(string name, VideoOSIconSourceBase iconSource, IEnumerable<SearchFilter> filters)
        {
            Name = name;
            IconSource = iconSource;
            SearchFilters = filters;
        }

        public System.Drawing.Icon Icon { get; }
        public VideoOSIconSourceBase IconSource { get; }
    }
}

namespace VideoOS.Platform.Search.Results
{
    public class ResultProperty(string name, string value)
    {
        public string Name { get; } = name;
        public string Value { get; } = value;
    }

    public abstract class BoundingShape { }

    public class RectangleBoundingShape : BoundingShape
    {
        public System.Windows.Media.Color LineColor { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class SearchResultDataMetadataObjects { }
}

namespace VideoOS.Platform.Search.FilterValues
{
    public abstract class FilterValueBase { }

    public class SelectionFilterValue : FilterValueBase
    {
        public IEnumerable<Guid> SelectedIds { get; private set; } = [];
        public void SetSelectedIds(IEnumerable<Guid> ids) => SelectedIds = ids.ToList();
    }

    public class DoubleFilterValue : FilterValueBase
    {
        public double Value { get; set; }
    }

    public class BoolFilterValue : FilterValueBase
    {
        public bool Value { get; set; }
    }

    public class StringFilterValue : FilterValueBase
    {
        public string Text { get; set; }
    }

    /// <summary>A region drawn on a camera: a row-major string of '0'/'1' cells, <see cref="Size"/> cells wide and high.</summary>
    public class RegionSelection
    {
        public Item Item { get; set; }
        public string Mask { get; set; }
        public System.Drawing.Size Size { get; set; }
    }

    public class RegionSelectionFilterValue : FilterValueBase
    {
        public List<RegionSelection> Selections { get; } = new();
    }
}

namespace VideoOS.Platform.Search.FilterConfigurations
{
    public enum EditControlDisplayMode { Form, MainPanel, MainPanelWide }

    public abstract class FilterConfigurationBase
    {
        public EditControlDisplayMode DisplayMode { get; set; }
    }

    public class ListSelectionFilterConfiguration : FilterConfigurationBase
    {
        public Dictionary<Guid, string> Items { get; } = new();
    }

    public class SliderFilterConfiguration : FilterConfigurationBase
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double StepSize { get; set; }
    }

    public class RegionSelectionFilterConfiguration : FilterConfigurationBase { }
}
