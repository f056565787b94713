/*
 * Root tree node view. Its static Kind is the value that child views such as HaloMainView use as
 * their parent kind. The name comes from localized strings, and the description is that name with
 * " Description" appended.
 */
using System.Windows.Controls;
using Milestone.Accelerator.Features.Common;

namespace Milestone.Accelerator.Features.Root.Views;

public partial class TreeRootView
{
    public static readonly Guid Kind = Guid.Parse("0193506e-7d56-7554-8f37-f6bcfcac9b21");

    public TreeRootView()
    {
        InitializeComponent();
        MipKind = Kind;
        MipName = global::Milestone.Accelerator.Resources.Locales.Strings.DranetiaConnectTitle;
        MipIcon = new Broker.Milestone.Types.MipImage(null, null, null, null, Properties.Resources.RootNode);
        Description = MipName + " Description";
    }

    public override Guid MipKind { get; }
    public override string MipName { get; }
    public override Broker.Milestone.Types.MipImage MipIcon { get; }
    public override string Description { get; }
}
