using Broker.Common.Interfaces;

namespace Broker.Milestone.Plugins.Interfaces
{
	/// <summary>
	/// The WPF content of a Management Client tab; set up and torn down with the tab.
	/// </summary>
	public interface ITabUserControl : IHasLifecycle
	{
	}
}
