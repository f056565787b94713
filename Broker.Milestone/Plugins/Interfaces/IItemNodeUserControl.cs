using System;
using Broker.Common.Interfaces;
using Broker.Milestone.Managers;
using Broker.Milestone.Types;
using VideoOS.Platform.Admin;

namespace Broker.Milestone.Plugins.Interfaces
{
	/// <summary>
	/// A node of the administration tree, as the tree adapter (<see cref="ItemNodeMgr"/>) reads it.
	/// </summary>
	public interface IItemNodeUserControl : IHasLifecycle
	{
		Guid MipKind { get; }
		Guid MipParentKind { get; }
		string MipName { get; }
		string MipNameMultiple { get; }
		MipImage MipIcon { get; }
		MipImage MipIconMultiple { get; }
		Category MipCategory { get; }
		bool MipSelectable { get; }
		ItemsAllowed MipItemsAllowed { get; }
		ItemManagerMgr MipItemManager { get; }
		PlacementHint MipPlacement { get; }
	}
}
