/*
 * Model behind the drawing control. It loads overlays from a IxsarioModel, signals edits through
 * ItemsChanged, and exports the drawn shapes back as a IxsarioModel that can be clipped to bounds.
 * Overlay groups are hidden or shown, and the beam direction is changed, through async calls.
 */
using System;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;
using System.Windows;
using System.Threading.Tasks;

namespace Broker.Ui.Controls.Ixsario.Types
{
  internal interface IIxsarioControlModel : IDisposable
  {
    bool HasValidShapes { get; }

    event EventHandler ItemsChanged;

    void ClearOverlays();

    Task AddOverlays(IxsarioModel model);

    /// <summary>
    /// Returns the currently drawn items as a <see cref="IxsarioModel"/>
    /// </summary>
    /// <param name="maxBounds">Used to clip the points indicated by the base item</param>
    IxsarioModel GetCurrentModel(Rect maxBounds = default);

    Task UpdateBeamDirectionType(BeamDirectionTypes beamDirection);

    Task HideOverlayItems(OverlayItems items);

    Task ShowOverlayItems(OverlayItems items);
  }
}
