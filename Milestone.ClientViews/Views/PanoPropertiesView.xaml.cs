/*
 * Properties panel for the view item: it keeps the shared manager passed in at construction. It
 * forwards Init and Close to its view model's load and unload commands, handing the manager to the
 * load command. When no view model is attached, both calls do nothing.
 */
using System;
using Broker.Common.Extensions;

using VideoOS.Platform.Client;

namespace Milestone.ClientViews.Features.PanoView.Views;

/// <summary>Interaction logic for of PanoPropertiesView.xaml</summary>
internal partial class PanoPropertiesView
{
    private readonly PanoViewPluginManager _viewItemManager;

    public PanoPropertiesView(PanoViewPluginManager viewItemManager)
    {
        this._viewItemManager = viewItemManager ?? throw new ArgumentNullException(nameof(viewItemManager));

        InitializeComponent();
    }

    private ViewModels.PanoPropertiesViewModel? ViewModel => this.DataContext as ViewModels.PanoPropertiesViewModel;

    public override void Init()
    {
        this.ViewModel?.LoadedCmd.ExecuteIfCan(this._viewItemManager);
    }

    public override void Close()
    {
        this.ViewModel?.UnloadedCmd.ExecuteIfCan();
    }
}
