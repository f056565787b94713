/*
 * Filter configuration that carries the UiId of the custom edit control to show.
 */
using System;
using VideoOS.Platform.Search.FilterConfigurations;

namespace Broker.Milestone.Plugins.Client.SearchTypes
{
	public class CustomFilterConfiguration : FilterConfigurationBase
	{
		public CustomFilterConfiguration(Guid uiId) => UiId = uiId;

		public Guid UiId { get; }
	}
}
