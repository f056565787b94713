/*
 * Lists the filter items that a search plugin offers. The list starts empty and is filled by the
 * plugin.
 */
using System.Collections.Generic;
using Broker.Milestone.Plugins.Client.SearchTypes.FilterItems;

namespace Broker.Milestone.Plugins.Client.SearchTypes
{
	public class SearchCapabilities
	{
		public List<ISearchFilterItem> FilterItems { get; } = new List<ISearchFilterItem>();
	}
}
