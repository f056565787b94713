/*
 * Collects the filter values a user selected, grouped by value type. Each entry pairs a filter's
 * Guid with its value, and every list starts empty and is never null.
 */
using System;
using System.Collections.Generic;
using VideoOS.Platform.Search.FilterValues;

namespace Broker.Milestone.Plugins.Client.SearchTypes.FilterItems
{
	/// <summary>
	/// Class that holds the filter options to be used while searching.
	/// </summary>
	public class FilterOptions
	{
		public List<KeyValuePair<Guid, string>> CustomFiltersApplied { get; } = new List<KeyValuePair<Guid, string>>();

		public List<KeyValuePair<Guid, bool>> BoolFiltersApplied { get; } = new List<KeyValuePair<Guid, bool>>();

		public List<KeyValuePair<Guid, string>> StringFiltersApplied { get; } = new List<KeyValuePair<Guid, string>>();

		public List<KeyValuePair<Guid, double>> DoubleFiltersApplied { get; } = new List<KeyValuePair<Guid, double>>();

		/// <summary>
		/// Each entry holds the ids of the checked boxes for one checkbox filter.
		/// </summary>
		public List<KeyValuePair<Guid, IEnumerable<Guid>>> CheckboxFiltersApplied { get; } = new List<KeyValuePair<Guid, IEnumerable<Guid>>>();

		public List<KeyValuePair<Guid, RegionSelectionFilterValue>> RegionFiltersApplied { get; } = new List<KeyValuePair<Guid, RegionSelectionFilterValue>>();
	}
}
