/*
 * Pairs a camera entity with a tick state, passing both unchanged to the generic selectable base.
 */
using Broker.ElevateAssistant.Types;

namespace Broker.ElevateAssistant.Types;

public class SelectableElevateCameraEntity : SelectableItem<ElevateCameraEntity>
{
    public SelectableElevateCameraEntity(ElevateCameraEntity item, bool isSelected) : base(item, isSelected) { }
}
