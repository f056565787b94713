/*
 * Adapts a plugin that describes its own filters and runs its own searches to the Milestone search
 * framework. The constructor wraps each of the plugin's filter items in a SearchFilterMgr, and the
 * same list feeds both the filter category shown to users and every search definition. A
 * SearchDefinitionMgr reads the values users picked from SearchCriteria and adds hidden defaults.
 * It packs them into FilterOptions and runs the plugin's search. Results from the plugin's shared
 * result stream are filtered by session and batched back to the framework. Init must run before
 * searching, because it builds the category and calls the plugin's Setup; Close calls Teardown.
 */
#define TRACE
using Broker.Milestone.Plugins.Client;
using Broker.Milestone.Plugins.Client.SearchTypes;
using Broker.Milestone.Plugins.Client.SearchTypes.FilterItems;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Threading;
using Broker.Common;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Milestone.Services.MipVersion;
using Broker.Milestone.Services.MipVersion.Types.Primitives;
using VideoOS.Platform;
using VideoOS.Platform.Search;
using VideoOS.Platform.Search.FilterCategories;
using VideoOS.Platform.Search.FilterConfigurations;
using VideoOS.Platform.Search.FilterValues;
using IScheduler = System.Reactive.Concurrency.IScheduler;

namespace Broker.Milestone.Managers
{
    internal class SearchAgentPluginMgr : SearchAgentPlugin
    {
        private readonly List<SearchFilterMgr> _filters;
        private readonly SCSearchPlugin _plugin;

        public SearchAgentPluginMgr(SCSearchPlugin plugin)
        {
            _plugin = plugin;
            _filters = new List<SearchFilterMgr>();

            Id = _plugin.Id;
            Name = _plugin.Name;

            // One SearchFilterMgr per capability filter item, in the plugin's order; this list is
            // the single source read by the category and by every search definition.
            foreach (ISearchFilterItem searchFilterItem in _plugin.SearchCapabilities.FilterItems)
            {
                _filters.Add(new SearchFilterMgr(searchFilterItem));
            }
        }

        public sealed override Guid Id { get; protected set; }
        public sealed override string Name { get; protected set; }
        public override SearchFilterCategory SearchFilterCategory { get; protected set; }

        public override void Init()
        {
            var mipVersionService = Utilities.Resolve<IMipVersionService>();
            // Both category initializers are handed to the version service. They differ only in
            // the icon form given to the category: a sized 24-pixel icon or an icon source.
            mipVersionService.IsEqualOrNewerThan(MipVersionId.TwentyFourR1, InitSearchFilterCategoryV2, InitSearchFilterCategory);

            // Setup runs after the category has been assigned.
            _plugin.Setup();
        }

        public void InitSearchFilterCategory()
        {
            SearchFilterCategory = new OtherSearchFilterCategory(_plugin.Name, _plugin.Icon.AsIcon(24), _filters);
        }

        public void InitSearchFilterCategoryV2()
        {
            SearchFilterCategory = new OtherSearchFilterCategory(_plugin.Name, _plugin.Icon.AsIconSource(), _filters);
        }

        public override void Close()
        {
            // The plugin is torn down before the base close runs.
            _plugin.Teardown();
            base.Close();
        }

        public override SearchDefinition CreateSearchDefinition(SearchScope searchScope)
        {
            return new SearchDefinitionMgr(searchScope, this);

        }

        private class SearchFilterMgr : SearchFilter
        {
            /// <summary>
            /// FilterItem must be assigned before CreateValue runs, because CreateValue and
            /// ResetValue both switch on it to build DefaultFilterValue.
            /// </summary>
            public SearchFilterMgr(ISearchFilterItem filterItem)
            {
                FilterItem = filterItem;
                Id = FilterItem.SearchFilterId;
                Name = FilterItem.SearchFilterName;
                Description = string.Empty;
                // Only one value per filter is allowed, which matches SearchInternal reading just
                // the first value from SearchCriteria.
                MultipleValuesAllowed = false;
                UsesScopeItems = false;

                DefaultFilterValue = CreateValue();
            }

            public ISearchFilterItem FilterItem { get; }
            public FilterValueBase DefaultFilterValue { get; }

            public override FilterValueBase CreateValue()
            {
                // The value type mirrors the item type: checkbox to selection, slider to double,
                // custom to custom, region to region selection; any other item type yields null.
                var value = FilterItem switch
                {
                    CheckboxFilterItem _ => new SelectionFilterValue(),
                    SliderFilterItem _ => new DoubleFilterValue(),
                    CustomFilterItem _ => new CustomFilterValue(),
                    RegionFilterItem _ => new RegionSelectionFilterValue(),
                    _ => (FilterValueBase)null
                };

                if (value.IsValid())
                    ResetValue(value);

                return value;
            }

            public override FilterConfigurationBase GetFilterConfiguration()
            {
                FilterConfigurationBase config = null;
                switch (FilterItem)
                {
                    // Each checkbox entry becomes a list item keyed by its Id and labelled with
                    // its Name; an unmatched item type leaves config null.
                    case CheckboxFilterItem fi:
                    {
                        var c = new ListSelectionFilterConfiguration();
                        foreach (CheckboxFilterItem.CheckboxItem x in fi.FilterItems)
                            c.Items.Add(x.Id, x.Name);
                        config = c;
                        break;
                    }
                    case SliderFilterItem fi:
                        config = new SliderFilterConfiguration
                        {
                            Minimum = fi.Minimum,
                            Maximum = fi.Maximum,
                            StepSize = fi.StepSize
                        };
                        break;
                    case CustomFilterItem fi:
                        config = new CustomFilterConfiguration(fi.UiId)
                        {
                            DisplayMode = fi.UiDisplayMode
                        };
                        break;
                    case RegionFilterItem fi:
                        config = new RegionSelectionFilterConfiguration
                        {
                            DisplayMode = fi.UiDisplayMode
                        };
                        break;
                }

                return config;
            }

            public override void ResetValue(FilterValueBase value)
            {
                switch (FilterItem)
                {
                    // Each arm applies only when both the item type and the value type agree; a
                    // mismatched pair leaves the value untouched. For a checkbox, only entries
                    // flagged CheckedByDefault start selected.
                    case CheckboxFilterItem fi when value is SelectionFilterValue v:
                        v.SetSelectedIds(fi.FilterItems.Where(x => x.CheckedByDefault).Select(x => x.Id));
                        break;
                    case SliderFilterItem fi when value is DoubleFilterValue v:
                        v.Value = fi.DefaultValue;
                        break;
                    case CustomFilterItem fi when value is CustomFilterValue v:
                        v.Text = fi.DefaultFilterValue;
                        // The custom value's ExtraData is cleared, because SearchInternal sends
                        // ExtraData, not Text, to the plugin.
                        v.ExtraData = null;
                        break;
                    case RegionFilterItem _ when value is RegionSelectionFilterValue v:
                        v.Selections.Clear();
                        break;
                }
            }
        }

        private class SearchDefinitionMgr : SearchDefinition
        {
            private readonly SearchAgentPluginMgr _pluginMgr;
            private readonly object _searchLock;
            private IDisposable _searchSub;
            private readonly Dispatcher _dispatcher;

            public SearchDefinitionMgr(SearchScope searchScope, SearchAgentPluginMgr pluginMgr) : base(searchScope)
            {
                _pluginMgr = pluginMgr;
                _searchLock = new object();
                // Starting with an empty disposable lets SearchInternal and Close dispose
                // _searchSub before any search has run.
                _searchSub = Disposable.Empty;

                // Captures the dispatcher of the thread creating the definition (creating one if
                // that thread has none); AddSearchFilter posts SearchCriteria changes to it.
                _dispatcher = Dispatcher.CurrentDispatcher;
            }

            public override void Init()
            {
                base.Init();
                AddAllDefaultItems();
            }

            public override void Close()
            {
                _searchSub.Dispose();
                base.Close();
            }

            protected override void Search(Guid sessionId, DateTime from, DateTime to, IEnumerable<Item> items, CancellationToken cancellationToken)
            {
                SearchInternal(sessionId, from, to, items, true, cancellationToken);
            }

            protected override void Search(SearchInput searchInput, CancellationToken cancellationToken)
            {
                // TimeAscending and both object-name orders map to true; any other sort order
                // value maps to false.
                var ascendingSortOrder = searchInput.SortOrder switch
                {
                    SearchSortOrder.TimeAscending => true,
                    SearchSortOrder.ObjectNameAscending => true,
                    SearchSortOrder.ObjectNameDescending => true,
                    _ => false
                };

                SearchInternal(searchInput.SessionId, searchInput.From, searchInput.To, searchInput.Items, ascendingSortOrder, cancellationToken);
            }

            private void AddAllDefaultItems()
            {
                // Visible defaults are sliders that have a default value and are flagged
                // ShowIfDefaultSet, plus checkbox filters with at least one entry checked by
                // default; SearchInternal uses the same two selections.
                var sliderFilters = _pluginMgr._filters.Where(x => x.FilterItem is SliderFilterItem sfi && sfi.DefaultValue.IsValid() && sfi.ShowIfDefaultSet);
                var checkedFilters = _pluginMgr._filters.Where(x => x.FilterItem is CheckboxFilterItem cfi && cfi.FilterItems.Any(xx => xx.CheckedByDefault));

                var filters = new List<SearchFilterMgr>();
                filters.AddRange(sliderFilters);
                filters.AddRange(checkedFilters);

                foreach (SearchFilterMgr filter in filters.ToArray())
                {
                    AddSearchFilter(filter);
                }
            }

            /// <summary>
            /// Clearing before adding leaves the filter with a single value in SearchCriteria, not
            /// a duplicate. The work is queued with BeginInvoke, so it runs later on the captured
            /// dispatcher, and any exception it throws is swallowed.
            /// </summary>
            private void AddSearchFilter(SearchFilter filter)
            {
                _dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        SearchCriteria.ClearFilterValues(filter);
                        SearchCriteria.AddFilterValue(filter);
                    }
                    catch { }
                }));
            }

            private void SearchInternal(Guid sessionId, DateTime from, DateTime to, IEnumerable<Item> items, bool ascendingSortOrder, CancellationToken cancellationToken)
            {
                // Disposing the previous search's subscription cancels that search's linked token
                // and stops its result delivery; the lock then makes this search wait until the
                // earlier call has left.
                _searchSub.Dispose();

                lock (_searchLock)
                {
                    var filterPairs = new List<(ISearchFilterItem, FilterValueBase)>();
                    foreach (SearchFilterMgr filter in _pluginMgr._filters)
                    {
                        // Only the first value per filter is read, consistent with
                        // MultipleValuesAllowed being false.
                        FilterValueBase filterValueBase = SearchCriteria.GetFilterValues(filter).FirstOrDefault();
                        if (filterValueBase.IsValid())
                            filterPairs.Add((filter.FilterItem, filterValueBase));
                    }

                    // Visible default filters that the user has removed are put back into
                    // SearchCriteria. Because AddSearchFilter is queued on the dispatcher, they do
                    // not join filterPairs for this search.
                    foreach (SearchFilterMgr filter in _pluginMgr._filters.Where(x => x.FilterItem is CheckboxFilterItem cfi && cfi.FilterItems.Any(xx => xx.CheckedByDefault)))
                    {
                        if (!filterPairs.Any(x => x.Item1 == filter.FilterItem))
                        {
                            AddSearchFilter(filter);
                        }
                    }

                    foreach (SearchFilterMgr filter in _pluginMgr._filters.Where(x => x.FilterItem is SliderFilterItem sfi && sfi.DefaultValue.IsValid() && sfi.ShowIfDefaultSet))
                    {
                        if (!filterPairs.Any(x => x.Item1 == filter.FilterItem))
                        {
                            AddSearchFilter(filter);
                        }
                    }

                    // Sliders with a default that is not meant to be shown are applied silently
                    // using their DefaultFilterValue, unless the criteria already hold a value for
                    // them.
                    foreach (SearchFilterMgr filter in _pluginMgr._filters.Where(x => x.FilterItem is SliderFilterItem sfi && sfi.DefaultValue.IsValid() && !sfi.ShowIfDefaultSet))
                    {
                        if (!filterPairs.Any(x => x.Item1 == filter.FilterItem))
                        {
                            filterPairs.Add((filter.FilterItem, filter.DefaultFilterValue));
                        }
                    }

                    var ctsLinked = new CancellationTokenSource();
                    try
                    {
                        // The caller's token is linked to ctsLinked, so either the caller's
                        // cancellation or disposal of _searchSub cancels the plugin search.
                        cancellationToken.Register(ctsLinked.Cancel);

                        var filterOptions = new FilterOptions();
                        foreach ((ISearchFilterItem item1, FilterValueBase item2) in filterPairs)
                        {
                            switch (item2)
                            {
                                case CustomFilterValue v:
                                    // Custom filters send ExtraData as text (null when absent).
                                    // Region filters pass the whole value object, and the other
                                    // types pass their primitive value keyed by SearchFilterId.
                                    filterOptions.CustomFiltersApplied.Add(new KeyValuePair<Guid, string>(item1.SearchFilterId, v.ExtraData?.ToString()));
                                    break;
                                case SelectionFilterValue v:
                                    filterOptions.CheckboxFiltersApplied.Add(new KeyValuePair<Guid, IEnumerable<Guid>>(item1.SearchFilterId, v.SelectedIds));
                                    break;
                                case BoolFilterValue v:
                                    filterOptions.BoolFiltersApplied.Add(new KeyValuePair<Guid, bool>(item1.SearchFilterId, v.Value));
                                    break;
                                case StringFilterValue v:
                                    filterOptions.StringFiltersApplied.Add(new KeyValuePair<Guid, string>(item1.SearchFilterId, v.Text));
                                    break;
                                case DoubleFilterValue v:
                                    filterOptions.DoubleFiltersApplied.Add(new KeyValuePair<Guid, double>(item1.SearchFilterId, v.Value));
                                    break;
                                case RegionSelectionFilterValue v:
                                    filterOptions.RegionFiltersApplied.Add(new KeyValuePair<Guid, RegionSelectionFilterValue>(item1.SearchFilterId, v));
                                    break;
                            }
                        }

                        var interval = TimeSpan.FromSeconds(2);
                        var scheduler = new EventLoopScheduler();
                        // CompositeDisposable disposes in insertion order, and only once.
                        // Disposing it cancels the search first, then ends the subscription, then
                        // stops the EventLoopScheduler's thread. Later Dispose calls from OnError
                        // or OnComplete do nothing.
                        _searchSub = new CompositeDisposable
                        {
                            Disposable.Create(ctsLinked.Cancel),
                            _pluginMgr._plugin.GetAvailableSearchResults()
                                .Where(x => x.SessionId == sessionId)
                                .ObserveOn(scheduler)
                                .Buffer(interval, 5)
                                .Where(x => x.Any())
                                .Subscribe(OnNext, OnError, OnComplete),
                            scheduler
                        };

                        // The plugin search is called on this thread, and _searchSub is disposed
                        // right after the wait below. Any results delivered after that are not
                        // forwarded.
                        _pluginMgr._plugin.Search(sessionId, from, to, items, ascendingSortOrder, filterOptions, ctsLinked.Token);
                        if (!ctsLinked.IsCancellationRequested)
                            Thread.Sleep(interval.Add(interval));
                        _searchSub.Dispose();
                    }
                    finally
                    {
                        ctsLinked.Dispose();
                    }
                }
            }

            private void OnNext(IList<SearchResultDataItem> items)
            {
                // Every item in a batch passed the session filter, so the first item's SessionId
                // stands for the whole batch.
                base.FireSearchResultsReadyEvent(items.First().SessionId, items);
            }

            private void OnError(Exception e)
            {
                // A failing or completed result stream tears down this search's subscription, its
                // token source and its scheduler.
                _searchSub.Dispose();
            }

            private void OnComplete()
            {
                _searchSub.Dispose();
            }
        }
    }
}
