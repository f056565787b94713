/*
 * Tree node view for the HALO page, placed under the root node by using TreeRootView.Kind as its
 * parent kind, with its own fixed kind, name, icon and description.
 */
using System.Windows.Controls;
using Milestone.Accelerator.Features.Common;
using Milestone.Accelerator.Features.Root.Views;

namespace Milestone.Accelerator.Features.Halo.Views;

public partial class HaloMainView
{
    public HaloMainView()
    {
        InitializeComponent();

        MipParentKind = TreeRootView.Kind;
        MipKind = Guid.Parse("0193506e-40ff-7aa1-874c-72935b9c0111");
        MipName = "HALO Assistant";
        MipIcon = new Broker.Milestone.Types.MipImage(null, null, null, null, Properties.Resources.HaloNode);
        Description = $"Select the {MipName} plugin to bulk configure HALO devices";
    }

    public override Guid MipParentKind { get; }
    public override Guid MipKind { get; }
    public override string MipName { get; }
    public override Broker.Milestone.Types.MipImage MipIcon { get; }
    public override string Description { get; }
}
