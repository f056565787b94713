/*
 * Maps the status text of a MIP item onto the MipItemState enum. ToItemState compares the exact,
 * case-sensitive strings, some of which contain spaces, such as "Server Not Responding". Any text
 * it doesn't recognize, such as "responding", gives Unknown.
 */
using Broker.Common.Extensions;

namespace Broker.Milestone.Services.Mip.Types
{
	public class Primitives
	{
		public enum MipItemState
		{
			Unknown,
			Enabled,
			Disabled,
			Responding,
			ServerResponding,
			NotResponding,
			ServerNotResponding
		}
		public static MipItemState ToItemState(string state)
		{
			MipItemState result = MipItemState.Unknown;
			// A null or invalid string and the literal "Unknown" both end at the Unknown default.
			if (!state.IsValid() || state == "Unknown")
			{
				result = MipItemState.Unknown;
			}
			else if (state == "Enabled")
			{
				result = MipItemState.Enabled;
			}
			else if (state == "Disabled")
			{
				result = MipItemState.Disabled;
			}
			else if (state == "Responding")
			{
				result = MipItemState.Responding;
			}
			else if (state == "Server Responding")
			{
				result = MipItemState.ServerResponding;
			}
			else if (state == "Not Responding")
			{
				result = MipItemState.NotResponding;
			}
			else if (state == "Server Not Responding")
			{
				result = MipItemState.ServerNotResponding;
			}

			return result;
		}
	}
}
