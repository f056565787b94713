using Broker.Common.Interfaces;

namespace Broker.Milestone.Plugins.Interfaces
{
	/// <summary>
	/// The WPF content of a Smart Client view item (cell).
	/// </summary>
	public interface IViewItemWpfUserControl : IHasLifecycle
	{
		bool MipShowToolbar { get; }
		bool MipMaximizable { get; }
		bool MipSelectable { get; }
	}
}
