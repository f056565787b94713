/*
 * Empty capability holder that counter items keep; it defines no settings.
 */
namespace Broker.Ui.Controls.Ixsario.Overlays.Interfaces
{
    internal class BeamOverlayCaps
    {
    }
}
