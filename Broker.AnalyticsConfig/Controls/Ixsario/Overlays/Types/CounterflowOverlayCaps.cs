/*
 * Default editing limits for counterflow regions: up to 0xffff vertices (the ushort maximum),
 * concave shapes allowed and points deletable.
 */
namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types
{
    internal class CounterflowOverlayCaps
    {
        public CounterflowOverlayCaps()
        {
            MaxVertices = 0xffff;
            IsConcaveSupported = true;
            CanDeletePoints = true;
        }

        public ushort MaxVertices { get; set; }
        public bool IsConcaveSupported { get; set; }
        public bool CanDeletePoints { get; set; }
    }
}
