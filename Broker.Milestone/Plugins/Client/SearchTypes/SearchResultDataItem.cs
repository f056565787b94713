using System;
using VideoOS.Platform.Search;

namespace Broker.Milestone.Plugins.Client.SearchTypes
{
	public abstract class SearchResultDataItem : SearchResultData
	{
		protected SearchResultDataItem(Guid id)
			: base(id)
		{
		}

		/// <summary>
		/// Gets the <c>SessionId</c> of the search session.
		/// </summary>
		public required Guid SessionId { get; init; }
	}
}
