using System;
using System.Threading.Tasks;
using System.Windows;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Types
{
    /// <summary>
    /// Interface for controlling the UI control model, which can be
    /// thought of as the require props and functions to implement
    /// before the UI control is mounted.
    /// </summary>
    internal interface IIxsarioControlModel : IDisposable
    {
        /// <summary>
        /// Indicates to the caller if there are any valid items in the UI.
        /// </summary>
        /// <returns>True or false.</returns>
        bool HasValidShapes { get; }

        /// <summary>
        /// Re-notify event when overlay items change in the UI.
        /// </summary>
        event EventHandler ItemsChanged;

        /// <summary>
        /// Clears any current overlay items.
        /// </summary>
        void ClearOverlays();

        /// <summary>
        /// Adds overlay items to the UI.
        /// </summary>
        /// <param name="model">An instance of <see cref="IxsarioModel"/>.</param>
        Task AddOverlays(IxsarioModel model);

        /// <summary>
        /// Retrieves the overlay items from the UI.
        /// </summary>
        /// <param name="maxBounds">The control max bounds.</param>
        /// <returns>An instance of <see cref="IxsarioModel"/> on success,
        /// otherwise null.</returns>
        IxsarioModel GetCurrentModel(Rect maxBounds = default);

        /// <summary>
        /// Changes the beam direction of applicable rule items, like
        /// WISE firmware.
        /// </summary>
        /// <param name="beamDirection">On of the <see cref="BeamDirectionTypes"/>.</param>
        Task UpdateBeamDirectionType(BeamDirectionTypes beamDirection);

        /// <summary>
        /// Hides overlay items on the control.
        /// </summary>
        /// <param name="items">Overlay items to hide.</param>
        Task HideOverlayItems(OverlayItems items);

        /// <summary>
        /// Shows overlay items on the control.
        /// </summary>
        /// <param name="items">Overlay items to show.</param>
        Task ShowOverlayItems(OverlayItems items);
    }
}
