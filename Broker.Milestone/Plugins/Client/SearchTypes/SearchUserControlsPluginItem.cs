/*
 * Abstract base that derives from SearchUserControlsPlugin and adds no members.
 */
using VideoOS.Platform.Search;

namespace Broker.Milestone.Plugins.Client.SearchTypes
{
	public abstract class SearchUserControlsPluginItem : SearchUserControlsPlugin
	{
	}
}
