using System.Windows;
using Broker.Common.Services.Onvif.Types;
using Xunit;

namespace Broker.Milestone.Pano.Tests;

// The pano view item's manager (PanoViewPluginManager) can't be loaded under Mono: the view item
// members it overrides return WPF controls. Its overlay maths runs here.
public class PanoTests
{
    [Fact]
    public void Object_corners_map_from_onvif_through_the_frame_transform_into_the_view()
    {
        // ONVIF space runs -1..1 with y up; the view's runs 0..1 with y down and clamps at its edges.
        Assert.Equal(new Point(0, 0), new Point(-1, 1).OnvifToNormalizedPoint());
        Assert.Equal(new Point(1, 1), new Point(2, -3).OnvifToNormalizedPoint());
        Assert.Equal(new Point(0.75, 0.75), new Point(1, 1).OnvifToNormalizedPoint(new Point(0, -1), new Point(0.5, 0.5)));
    }
}
