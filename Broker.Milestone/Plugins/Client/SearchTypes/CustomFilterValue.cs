/*
 * String filter value that can also carry an arbitrary ExtraData object.
 */
using VideoOS.Platform.Search.FilterValues;

namespace Broker.Milestone.Plugins.Client.SearchTypes
{
	public class CustomFilterValue : StringFilterValue
	{
		public object ExtraData { get; set; }
	}
}
