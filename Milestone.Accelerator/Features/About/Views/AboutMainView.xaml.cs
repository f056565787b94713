/*
 * Sets up the About node under the tree root with a fixed kind, name, icon and description, and
 * shows the title with this assembly's version.
 */
using Broker.Milestone.Types;
using Milestone.Accelerator.Features.Root.Views;
using Milestone.Accelerator.Resources.Locales;

namespace Milestone.Accelerator.Features.About.Views;

/// <summary>The tree's About node: the plug-in's name and installed version.</summary>
public partial class AboutMainView
{
    public AboutMainView()
    {
        InitializeComponent();

        MipParentKind = TreeRootView.Kind;
        // Fixed, so the node keeps the same kind on every run.
        MipKind = Guid.Parse("775274AB-6BC0-4EFC-B563-570AAE4473D3");
        MipName = "About";
        MipIcon = new MipImage(image: Properties.Resources.RootNode);
        Description = $"Select {MipName} to see the installed version";
        // The version is read from the assembly's metadata.
        VersionText.Text = $"{Strings.DranetiaConnectTitle} {GetType().Assembly.GetName().Version}";
    }

    public override Guid MipParentKind { get; }
    public override Guid MipKind { get; }
    public override string MipName { get; }
    public override MipImage MipIcon { get; }
    public override string Description { get; }
}
