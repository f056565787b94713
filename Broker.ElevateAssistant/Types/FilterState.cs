/*
 * Wraps one camera status filter in a record, so two instances with the same status compare equal,
 * and displays it by its localized title.
 */
namespace Broker.ElevateAssistant.Types;

public record FilterState(FilterState.FilterItem ItemState) {
	#region Public Enums

	public enum FilterItem {
		Connected,
		Disconnected,
		Pending,
		Incompatible
	}

	#endregion Public Enums

	#region Public Methods

	/// <summary>
	/// A value outside the four members, such as a cast integer, falls through to the literal
	/// "Unknown", which is not localized.
	/// </summary>
	public override string ToString() =>
		ItemState switch {
			FilterItem.Connected => Resources.Locales.Strings.ConnectedTitle,
			FilterItem.Disconnected => Resources.Locales.Strings.DisconnectedTitle,
			FilterItem.Pending => Resources.Locales.Strings.PendingTitle,
			FilterItem.Incompatible => Resources.Locales.Strings.IncompatibleTitle,
			_ => "Unknown"
		};

	#endregion Public Methods
}
