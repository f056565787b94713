using System;
using VideoOS.Platform.Search.FilterConfigurations;

namespace Broker.Milestone.Plugins.Client.SearchTypes.FilterItems
{
	public class SliderFilterItem : ISearchFilterItem
	{
		double _defaultValue;

		public SliderFilterItem()
		{
			SearchFilterId = Guid.NewGuid();
			SearchFilterName = "SliderFilterItem";
			Minimum = 0;
			Maximum = 100;
			StepSize = 1;
			this.DefaultValue = this.Minimum;
			ShowIfDefaultSet = false;
		}

		/// <summary>
		/// Gets the ID of the search filter item .
		/// </summary>
		public Guid SearchFilterId { get; }
		public double DefaultValue { 
			get { return Math.Min(Maximum, Math.Max(Minimum, _defaultValue)); }
			init
			{
				_defaultValue = value;
			}
		}
		public double Minimum { get; init; }
		public double Maximum { get; init; }
		public double StepSize { get; init; }
		public bool ShowIfDefaultSet { get; init; }

		/// <summary>
		/// Gets/Sets the name of the search result filter item. This name is only for
		/// display/debugging purpose.
		/// </summary>
		public string SearchFilterName { get; init; }
	}
}
