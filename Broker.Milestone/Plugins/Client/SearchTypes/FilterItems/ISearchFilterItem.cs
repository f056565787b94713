using System;

namespace Broker.Milestone.Plugins.Client.SearchTypes.FilterItems
{
	/// <summary>
	/// A filter a search plugin offers; the search adapter shows it and hands its value back by <see cref="SearchFilterId"/>.
	/// </summary>
	public interface ISearchFilterItem
	{
		Guid SearchFilterId { get; }

		string SearchFilterName { get; }
	}
}
