/*
 * Polygon overlay shape whose vertex list restarts the hide and eviction timers whenever it is
 * replaced with a different list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.Common.Types;
namespace Broker.Common.Controls.Drawing.Types;
public class PolyShapeItem : ShapeItem
{
    private IReadOnlyList<Point> _points;

    public PolyShapeItem(string id) : base(id) { }

    public IReadOnlyList<Point> Points
    {
        get => _points;
        // Prism calls DelayEviction only when the value changes, and for a list that means a
        // different instance, so reassigning the same list does not delay eviction.
        set => SetProperty(ref _points, value, DelayEviction);
    }

    public override int GetHashCode()
    {
        // A null Points is hashed and compared as empty, so null and empty lists count as equal.
        var hc2 = HashCodeHelper.Combine<Point>(Points ?? Array.Empty<Point>());
        return HashCodeHelper.Combine(base.GetHashCode(), hc2);
    }

    public override bool Equals(object obj) => Equals(obj as PolyShapeItem);

    public bool Equals(PolyShapeItem other)
    {
        if (!base.Equals(other))
            return false;
        var res = EqualityHelper.EqualsAll(
            this,
            other,
            (x, y) => (x.Points ?? Array.Empty<Point>()).SequenceEqual(y.Points ?? Array.Empty<Point>())
        );
        return res;
    }
}
