/*
 * Describes a custom filter for a search plugin: each instance gets a new random SearchFilterId,
 * while UiId names the edit control to use.
 */
using System;
using VideoOS.Platform.Search.FilterConfigurations;

namespace Broker.Milestone.Plugins.Client.SearchTypes.FilterItems
{
	public class CustomFilterItem : ISearchFilterItem
	{
		public CustomFilterItem(Guid uiId)
		{
			SearchFilterId = Guid.NewGuid();
			UiId = uiId;
			// The default is an empty string rather than null, so readers can rely on a non-null
			// value unless an initializer replaces it.
			DefaultFilterValue = string.Empty;
			SearchFilterName = "CustomFilterItem";
		}
		public Guid SearchFilterId { get; }
		public Guid UiId { get; }
		public string DefaultFilterValue { get; init; }
		public EditControlDisplayMode UiDisplayMode { get; init; }
		public string SearchFilterName { get; init; }
	}
}
