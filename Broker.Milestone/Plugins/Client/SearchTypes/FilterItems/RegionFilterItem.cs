using System;
using VideoOS.Platform.Search.FilterConfigurations;

namespace Broker.Milestone.Plugins.Client.SearchTypes.FilterItems
{
	/// <summary>
	/// Class that can be used by search plugins to display search result
	/// filter items for the region selection filter control.
	/// </summary>
	public class RegionFilterItem : ISearchFilterItem
	{
		public RegionFilterItem()
		{
			SearchFilterId = Guid.NewGuid();
			SearchFilterName = "RegionFilterItem";
			UiDisplayMode = EditControlDisplayMode.MainPanelWide;
		}

		/// <summary>
		/// Gets the ID of the search filter item .
		/// </summary>
		public Guid SearchFilterId { get; }

		/// <summary>
		/// Gets or initializes the display mode of the filter in the UI, which is always 
		/// the only accepted/supported display mode <see cref="EditControlDisplayMode.MainPanelWide"/>
		/// for the region selection filter control. 
		/// </summary>
		public EditControlDisplayMode UiDisplayMode { get; init; }

		/// <summary>
		/// Gets/Sets the name of the search result filter item. This name is only for
		/// display/debugging purpose.
		/// </summary>
		public string SearchFilterName { get; init; }
	}
}
