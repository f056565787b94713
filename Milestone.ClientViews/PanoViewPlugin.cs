/*
 * Registers a view-item plugin with the client: it exposes a fixed id, a display name and an icon,
 * and hands out the manager that builds the cell's controls. The icon source is chosen once, in
 * the constructor, from the reported MIP version.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using Broker.Common.Types;
using Broker.Milestone.Plugins.Client;
using Broker.Milestone.Services.MipVersion;
using Broker.Milestone.Services.MipVersion.Types.Primitives;
using Broker.Milestone.Types;
using Milestone.ClientViews.Types;
using VideoOS.Platform.Client;
using Const = Milestone.ClientViews.Types.Const;

namespace Milestone.ClientViews.Features.PanoView;

public class PanoViewPlugin : SCCellPlugin
{
    public PanoViewPlugin(IMipVersionService mipVersion)
    {
        // On MIP 24.2 or newer, the icon is built from the packaged SVG resource with a fixed
        // brush. Older versions get the embedded bitmap resource instead, and the other image
        // slots are passed as null.
        if (mipVersion.IsEqualOrNewerThan(MipVersionId.MIP24_2))
        {
            MipIcon = new MipImage(new Uri("pack://application:,,,/Milestone.ClientViews;component/Resources/PanoView.svg"), (Brush)new BrushConverter().ConvertFromString("#808080"), null!, null!, null!);
        }
        else
        {
            MipIcon = new MipImage(null!, null!, null!, null!, Properties.Resources.PanoView);
        }
    }

    public override Guid   MipId   { get; } = Const.PanoViewFeatureId;
    public override string MipName { get; } = "OpteraPTZ View";

    public override MipImage MipIcon { get; }

    public override Task Setup()
    {
        return base.Setup();
    }

    public override Task Teardown()
    {
        return base.Teardown();
    }


    /// <summary>
    /// The manager comes from Utilities.Resolve rather than being constructed here, so its
    /// dependencies and lifetime follow that registration.
    /// </summary>
    public override ViewItemManager GenerateViewItemManager()
    {
        return Utilities.Resolve<PanoViewPluginManager>();
    }
}
