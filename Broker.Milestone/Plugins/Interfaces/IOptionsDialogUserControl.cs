using Broker.Common.Interfaces;

namespace Broker.Milestone.Plugins.Interfaces
{
	/// <summary>
	/// The WPF content of a Smart Client settings page.
	/// </summary>
	public interface IOptionsDialogUserControl : IHasLifecycle
	{
		bool SaveChanges();
	}
}
