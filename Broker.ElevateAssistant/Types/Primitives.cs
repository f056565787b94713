/*
 * Login progress states, running from logged out to logged in with a site selected.
 */
namespace Broker.ElevateAssistant.Types;

public static class Primitives
{
	#region Public Enums

	public enum LoginState
	{
		LoggedOut,
		LoggedIn,
		SiteSelected,
	}

	#endregion Public Enums
}
