/*
 * Base user control for rule editors that offers commands to add a default inclusion zone or
 * exclusion zone to the view model's overlay model. While loaded, it listens to that model's
 * ItemsChanged event and re-queries both commands' can-execute state. Subclasses decide that state
 * by overriding IsSelectedRule, CanAddZone and CanAddExclusionZone, which return false here. The
 * Loaded and Unloaded handlers swap each other in, so the event subscription is added once per
 * load and removed on unload.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Broker.Common.Extensions;
using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;
using Broker.Ui.ViewModels;
using Prism.Commands;

namespace Broker.Ui.Controls.Rules;

public abstract class ControlRuleBase : UserControl
{
    private const string CodeBehind = "CodeBehind";
    
    private BaseAddEditViewModel? _viewModel;

    public ControlRuleBase()
    {
        // Stores a relative source under the CodeBehind key that finds the nearest ControlRuleBase
        // ancestor, so XAML can bind to members of this control through that resource.
        Resources.Add(CodeBehind, new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ControlRuleBase), 1));
        AddZoneCmd = new DelegateCommand(OnAddZone, CanAddZone);
        AddExclusionZoneCmd = new DelegateCommand(OnAddExclusionZone, CanAddExclusionZone);
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    public DelegateCommand AddZoneCmd { get; }
    public DelegateCommand AddExclusionZoneCmd { get; }
    protected bool HasLoaded { get; private set; }
    protected virtual bool IsReady => IsSelectedRule && HasLoaded;
    protected abstract bool IsSelectedRule { get; }
    /// <summary>
    /// Cached on the first access that finds a BaseAddEditViewModel in DataContext; until then each
    /// access retries the cast and may return null.
    /// </summary>
    internal BaseAddEditViewModel ViewModel => _viewModel ?? (_viewModel = DataContext as BaseAddEditViewModel)!;
    protected virtual bool CanAddZone() => false;
    protected virtual bool CanAddExclusionZone() => false;
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Removing and then re-adding Unloaded keeps exactly one Unloaded subscription, even if
        // one was still attached.
        Loaded -= OnLoaded;
        Unloaded -= OnUnloaded;
        Unloaded += OnUnloaded;
        OnLoaded();
    }
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        Unloaded -= OnUnloaded;
        // Re-arms Loaded so the control subscribes again when it is loaded back into the tree.
        Loaded += OnLoaded;
        OnUnloaded();
    }
    protected virtual void OnLoaded()
    {
        ViewModel.IxsarioControlModel.ItemsChanged += OverlaysChanged;
        HasLoaded = true;
        RaiseCanExecuteChanged();
    }
    protected virtual void OnUnloaded()
    {
        ViewModel.IxsarioControlModel.ItemsChanged -= OverlaysChanged;
    }
    protected virtual void OverlaysChanged(object? sender, EventArgs e) => RaiseCanExecuteChanged();
    protected virtual void RaiseCanExecuteChanged()
    {
        AddZoneCmd.RaiseCanExecuteChanged();
        AddExclusionZoneCmd.RaiseCanExecuteChanged();
    }
    protected void OnAddZone()
    {
        // The default zone covers the middle third of the bounds: for 300 by 300 bounds the
        // corners are (100,100), (200,100), (200,200) and (100,200).
        double x = IxsarioModel.MaxBounds.Width / 3;
        double y = IxsarioModel.MaxBounds.Height / 3;
        RegionOverlay regionOverlay = new RegionOverlay(new[]
        {
            new Point(x, y),
            new Point(x * 2, y),
            new Point(x * 2, y * 2),
            new Point(x, y * 2)
        }, ClassTypes.Person | ClassTypes.Vehicle);
        regionOverlay.Capabilities.CanDeleteOverlay = true;
        IxsarioModel model = new IxsarioModel();
        model.Regions.Add(regionOverlay);
        ViewModel.IxsarioControlModel.AddOverlays(model).RunAsync();
    }
    protected void OnAddExclusionZone()
    {
        // The exclusion zone spans from a quarter to a half of each side: 400 by 400 bounds give
        // corners from (100,100) to (200,200).
        double x = IxsarioModel.MaxBounds.Width / 4;
        double y = IxsarioModel.MaxBounds.Height / 4;
        IxsarioModel model = new IxsarioModel();
        IExRegionOverlay exRegionOverlay = new ExRegionOverlay(new[]
        {
            new Point(x, y),
            new Point(x * 2, y),
            new Point(x * 2, y * 2),
            new Point(x, y * 2)
        });
        model.ExRegions.Add(exRegionOverlay);
        ViewModel.IxsarioControlModel.AddOverlays(model).RunAsync();
    }
}
