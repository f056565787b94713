/*
 * Rectangle overlay shape stored as a normalized top-left corner and size. Changing either one
 * restarts the hide and eviction timers. Its equality adds position and size to the base identity.
 */
using System;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Types;
namespace Broker.Common.Controls.Drawing.Types;
public class RectShapeItem : ShapeItem
{
    private Point _topLeft;
    private Size _size;

    public RectShapeItem(string id) : base(id) { }

    public Point TopLeft
    {
        get => _topLeft;
        set => SetProperty(ref _topLeft, value, DelayEviction);
    }

    public Size Size
    {
        get => _size;
        set => SetProperty(ref _size, value, DelayEviction);
    }

    /// <summary>
    /// Scales the stored TopLeft and Size with absoluteMax, then tests the absolute point against
    /// that rectangle, edges included.
    /// </summary>
    public bool Contains(Point absolute, Size absoluteMax)
    {
        var trg = new Rect(TopLeft.NormalizedToAbsolute(absoluteMax), Size.NormalizedToAbsolute(absoluteMax));
        var res = trg.Contains(absolute);
        return res;
    }

    public override int GetHashCode() => HashCodeHelper.Combine(base.GetHashCode(), TopLeft, Size);

    public override bool Equals(object obj) => Equals(obj as RectShapeItem);

    public bool Equals(RectShapeItem other)
    {
        if (!base.Equals(other))
            return false;
        var res = EqualityHelper.EqualsAll(
            this,
            other,
            x => x?.TopLeft,
            x => x?.Size
        );
        return res;
    }
}
