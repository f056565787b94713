/*
 * Rectangle overlay of a tracked object: the outline brush, header images shown at its top-left
 * corner, whether the PTZ camera tracks it and whether a frozen twin is shown for it.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Broker.Common.Controls.Drawing.Types;

public class RectDrawingItem : RectShapeItem
{
    private Brush _stroke;
    private bool _isTrackedByPtz;
    private bool _hasFrozenTwin;

    public RectDrawingItem(string id) : base(id)
    {
        _stroke = Brushes.Yellow;
    }

    public Brush Stroke
    {
        get => _stroke;
        set => SetProperty(ref _stroke, value);
    }

    public bool IsTrackedByPtz
    {
        get => _isTrackedByPtz;
        set => SetProperty(ref _isTrackedByPtz, value);
    }

    public bool HasFrozenTwin
    {
        get => _hasFrozenTwin;
        set => SetProperty(ref _hasFrozenTwin, value);
    }

    public ObservableCollection<ImageShapeItem> HeaderImages { get; } = new();

    protected override void Dispose(bool disposing)
    {
        if (!_isDisposed && disposing)
        {
            foreach (var image in HeaderImages)
                image.Dispose();
        }

        base.Dispose(disposing);
    }
}
