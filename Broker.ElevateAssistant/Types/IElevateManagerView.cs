/*
 * Contract for a view that is told when loading starts or ends.
 */
namespace Broker.ElevateAssistant.Types;

interface IElevateManagerView {
	#region Public Methods

	void RaiseLoadingEvent(bool isLoading);

	#endregion Public Methods
}
