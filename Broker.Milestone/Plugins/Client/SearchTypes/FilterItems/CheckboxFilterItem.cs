using System;
using System.Collections.Generic;
using VideoOS.Platform.Search.FilterConfigurations;

namespace Broker.Milestone.Plugins.Client.SearchTypes.FilterItems
{
	public class CheckboxFilterItem : ISearchFilterItem
	{
		public CheckboxFilterItem()
		{
			SearchFilterId = Guid.NewGuid();
			FilterItems = new List<CheckboxItem>();
			SearchFilterName = "CheckboxFilterItem";
		}

		/// <summary>
		/// Gets the ID of the search filter item .
		/// </summary>
		public Guid SearchFilterId { get; }

		public List<CheckboxItem> FilterItems { get; }

		/// <summary>
		/// Gets/Sets the name of the search result filter item. This name is only for
		/// display/debugging purpose.
		/// </summary>
		public string SearchFilterName { get; init; }

		public sealed record CheckboxItem
		{
			public CheckboxItem(Guid uid, string label, bool defaultValue = false) =>
				(Id, Name, CheckedByDefault) = (uid, label, defaultValue);

			public Guid Id { get; init; }
			public string Name { get; init; }
			public bool CheckedByDefault { get; init; }
		}
	}
}
