/*
 * Holds the limits that wrong-way items check their shape against. By default any vertex count up
 * to ushort.MaxValue is accepted, and concave polygons and point deletion are allowed.
 */
namespace Broker.Ui.Controls.Ixsario.Overlays.Interfaces
{
    internal class CounterflowOverlayCaps
    {
        #region Constructors

        public CounterflowOverlayCaps() 
        {
            this.MaxVertices = ushort.MaxValue;
            this.IsConcaveSupported = true;
            this.CanDeletePoints = true;
        }

        #endregion

        #region Property

        public ushort MaxVertices { get; set; }

        public bool IsConcaveSupported { get; set; }

        public bool CanDeletePoints { get; set; }

        #endregion
    }
}
