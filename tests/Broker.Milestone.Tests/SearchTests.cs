/*
 * These xUnit tests drive SearchAgentPluginMgr through a fake SCSearchPlugin that records the
 * arguments its Search receives. The first test registers checkbox, slider and custom filter items
 * and sets values for some of them on a search definition. It then starts a search and checks the
 * sort direction and FilterOptions the plug-in got. The second test starts a search that fires
 * seven results for its own session plus one for a foreign session, and expects batches of 5 and 2
 * holding only its own session's results. The Filters helper reads the manager's private filter
 * list through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Broker.Milestone.Managers;
using Broker.Milestone.Plugins.Client;
using Broker.Milestone.Plugins.Client.SearchTypes;
using Broker.Milestone.Plugins.Client.SearchTypes.FilterItems;
using Broker.Milestone.Types;
using VideoOS.Platform;
using VideoOS.Platform.Search;
using VideoOS.Platform.Search.FilterValues;
using Xunit;

namespace Broker.Milestone.Tests;

public class SearchTests
{
    /// <summary>
    /// Each case pairs a host sort order with the ascendingSortOrder flag the plug-in should
    /// receive.
    /// </summary>
    [Theory]
    [InlineData(SearchSortOrder.TimeAscending, true)]
    [InlineData(SearchSortOrder.TimeDescending, false)]
    public void Filter_values_reach_the_plugin_as_options_in_the_order_asked(SearchSortOrder order, bool ascending)
    {
        var (a, b) = (Guid.NewGuid(), Guid.NewGuid());
        var box = new CheckboxFilterItem();
        box.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(a, "A", true));
        box.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(b, "B"));
        // No slider value is ever added to the criteria, so the expected 30 can only come from
        // this DefaultValue.
        var slider = new SliderFilterItem { DefaultValue = 30 };
        var custom = new CustomFilterItem(Guid.NewGuid());
        var plugin = new FakeSearchPlugin(box, slider, custom);
        var mgr = new SearchAgentPluginMgr(plugin);
        var search = mgr.CreateSearchDefinition(new SearchScope());
        // Indexes 0 and 2 assume the manager keeps the filters in the plug-in's order: box,
        // slider, custom.
        var filters = Filters(mgr);
        ((SelectionFilterValue)search.SearchCriteria.AddFilterValue(filters[0])).SetSelectedIds([b]);
        search.SearchCriteria.AddFilterValue(filters[2]); // custom value without extra data

        using var cts = new CancellationTokenSource();
        // The fake calls this as the last step of its Search, so the token is cancelled only after
        // every result has been fired.
        plugin.OnSearch = cts.Cancel;
        search.StartSearch(new SearchInput { SessionId = Guid.NewGuid(), SortOrder = order }, cts.Token);

        // These asserts run after StartSearch returns, so they rely on Search having run by then.
        Assert.Equal(ascending, plugin.Ascending);
        Assert.Equal([b], plugin.Options.CheckboxFiltersApplied.Single(x => x.Key == box.SearchFilterId).Value);
        Assert.Equal(30, plugin.Options.DoubleFiltersApplied.Single(x => x.Key == slider.SearchFilterId).Value);
        Assert.Null(plugin.Options.CustomFiltersApplied.Single(x => x.Key == custom.SearchFilterId).Value);
    }

    [Fact]
    public void Results_reach_the_host_in_batches_of_five_for_their_own_search_only_also_after_logoff_and_logon()
    {
        var plugin = new FakeSearchPlugin { Results = 7 };
        var mgr = new SearchAgentPluginMgr(plugin);
        mgr.Close(); // logoff
        plugin.Setup(); // logon: the agent's Init sets the plug-in up again
        var search = mgr.CreateSearchDefinition(new SearchScope());
        var batches = new List<SearchResultsReadyEventArgs>();
        search.SearchResultsReadyEvent += (_, e) => { lock (batches) batches.Add(e); };
        var session = Guid.NewGuid();

        search.StartSearch(new SearchInput { SessionId = session }, CancellationToken.None);

        // Seven own results split as 5 then 2, and the foreign-session hit must appear in neither
        // batch.
        Assert.Equal([5, 2], batches.Select(x => x.Results.Count));
        Assert.All(batches.SelectMany(x => x.Results), x => Assert.Equal(session, ((SearchResultDataItem)x).SessionId));
    }

    /// <summary>
    /// If the field is renamed, GetField returns null and the null-forgiving access throws, failing
    /// the test.
    /// </summary>
    private static SearchFilter[] Filters(SearchAgentPluginMgr mgr) =>
        ((IEnumerable<SearchFilter>)typeof(SearchAgentPluginMgr).GetField("_filters", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(mgr)).ToArray();

    /// <summary>
    /// A minimal concrete result type, so the fake has something to fire.
    /// </summary>
    private sealed class Hit(Guid id) : SearchResultDataItem(id);

    private sealed class FakeSearchPlugin : SCSearchPlugin
    {
        /// <summary>
        /// The second test passes no items, which leaves the capabilities with an empty filter
        /// list.
        /// </summary>
        public FakeSearchPlugin(params ISearchFilterItem[] filters) => SearchCapabilities.FilterItems.AddRange(filters);

        public int Results { get; init; }
        public Action OnSearch { get; set; }
        public bool Ascending { get; private set; }
        public FilterOptions Options { get; private set; }

        public override Guid Id { get; } = Guid.NewGuid();
        public override string Name => "Fake";
        public override MipImage Icon => null;
        public override SearchCapabilities SearchCapabilities { get; } = new();

        /// <summary>
        /// The parameters from, to and items are ignored; only the sort flag and the options are
        /// recorded, for the asserts.
        /// </summary>
        public override void Search(Guid sessionId, DateTime from, DateTime to, IEnumerable<Item> items, bool ascendingSortOrder,
            FilterOptions selectedOptions, CancellationToken cancellationToken)
        {
            (Ascending, Options) = (ascendingSortOrder, selectedOptions);
            FireSearchResults(new Hit(Guid.NewGuid()) { SessionId = Guid.NewGuid() }); // another search's result
            for (var i = 0; i < Results; i++)
                FireSearchResults(new Hit(Guid.NewGuid()) { SessionId = sessionId });
            OnSearch?.Invoke();
        }
    }
}
