/*
 * Base class for Smart Client search plugins that publishes results through a private Rx subject.
 * A derived class implements Search and passes each hit to FireSearchResults, and consumers
 * subscribe through GetAvailableSearchResults. Teardown ends the current stream and starts a fresh
 * one, so the result channel can be reused after Setup runs again.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Interfaces;
using Broker.Milestone.Plugins.Client.SearchTypes;
using Broker.Milestone.Plugins.Client.SearchTypes.FilterItems;
using Broker.Milestone.Types;
using VideoOS.Platform;

namespace Broker.Milestone.Plugins.Client
{
	public abstract class SCSearchPlugin : IHasLifecycle
	{
		private Subject<SearchResultDataItem> _resultSubject = new Subject<SearchResultDataItem>();
		private bool _isSetup;

		public abstract Guid Id { get; }
		public abstract string Name { get; }
		public abstract MipImage Icon { get; }

		public abstract SearchCapabilities SearchCapabilities { get; }

		public abstract void Search(
				Guid sessionId,
				DateTime from,
				DateTime to,
				IEnumerable<Item> items,
				bool ascendingSortOrder,
				FilterOptions selectedOptions,
				CancellationToken cancellationToken);

		public virtual bool IsSetup => _isSetup;
		public virtual Task Setup()
		{
			_isSetup = true;
			return Task.CompletedTask;
		}
		/// <summary>
		/// Subscribers taken before Teardown receive OnCompleted and see nothing afterwards, so
		/// they must call GetAvailableSearchResults again after the next Setup.
		/// </summary>
		public virtual Task Teardown()
		{
			_isSetup = false;
			_resultSubject.OnCompleted();
			_resultSubject = new Subject<SearchResultDataItem>();
			return Task.CompletedTask;
		}
		/// <summary>
		/// The subject is hot, so results fired while nobody is subscribed are dropped.
		/// </summary>
		protected void FireSearchResults(SearchResultDataItem item) => _resultSubject.OnNext(item);
		/// <summary>
		/// AsObservable hides the Subject, so callers can subscribe but cannot push items or
		/// complete the stream.
		/// </summary>
		public IObservable<SearchResultDataItem> GetAvailableSearchResults() => _resultSubject.AsObservable();
	}
}
