/*
 * Base user control for rule editors that enables two add-zone commands through derived-class
 * checks and keeps them current as the shared overlay model changes. On each Loaded it
 * subscribes to the view model's ItemsChanged event. Each throttled change stores a snapshot in
 * _transientModel and re-queries both commands. Each Unloaded disposes that subscription and
 * clears the snapshot. The add commands build a fixed square overlay in a new model and pass it to
 * the same control model.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;
using Broker.Common.Types;

using Prism.Commands;
using Prism.Events;

namespace Broker.AnalyticsConfig.Controls.Rules;

abstract class ControlRuleBase : UserControl, System.ComponentModel.INotifyPropertyChanged
{
   public ControlRuleBase ()
   {
      Aggregator = Utilities.Resolve<IEventAggregator> ();
      // Lets XAML reach this control's members through the CodeBehind resource key, which resolves
      // to the nearest ControlRuleBase ancestor.
      Resources.Add (CodeBehind, new RelativeSource (RelativeSourceMode.FindAncestor, typeof (ControlRuleBase), 1));
      AddZoneCmd = new DelegateCommand (OnAddZone, CanAddZone);
      AddExclusionZoneCmd = new DelegateCommand (OnAddExclusionZone, CanAddExclusionZone);
      Loaded += OnLoaded;
      Unloaded += OnUnloaded;
   }

   const string CodeBehind = "CodeBehind";

   private BaseAddEditViewModel? _viewModel;
   private CompositeDisposable? _disposables;
   protected Controls.Ixsario.Types.IxsarioModel? _transientModel;

   protected Prism.Events.IEventAggregator Aggregator { get; }
   public DelegateCommand AddZoneCmd { get; }
   public DelegateCommand AddExclusionZoneCmd { get; }

   protected bool HasLoaded { get; private set; }

   /// <summary>
   /// When true, nullable analysis treats ViewModel as non-null, so overrides can use it without a
   /// null check.
   /// </summary>
   [MemberNotNullWhen (true, nameof (ViewModel))]
   protected abstract bool IsSelectedRule { [MemberNotNullWhen (true, nameof (ViewModel))] get; }
   protected virtual bool IsReady => IsSelectedRule && HasLoaded;

   /// <summary>
   /// Read from DataContext on first access and then cached, so a later DataContext change is not
   /// picked up.
   /// </summary>
   internal BaseAddEditViewModel? ViewModel => _viewModel ??= DataContext as BaseAddEditViewModel;

   ~ControlRuleBase () { }

   /// <summary>
   /// Both default to false; derived classes override them, and RaiseCanExecuteChanged makes Prism
   /// query them again.
   /// </summary>
   protected virtual bool CanAddZone () => false;
   protected virtual bool CanAddExclusionZone () => false;

   #region Event Handling Methods

   void OnLoaded (object sender,
                  RoutedEventArgs e)
   {
      // Detaching first means the setup runs only once per load; Unloaded attaches it again.
      Loaded -= OnLoaded;
      Unloaded -= OnUnloaded;
      Unloaded += OnUnloaded;
      OnLoaded ();
   }

   void OnUnloaded (object sender,
                    RoutedEventArgs e)
   {
      Unloaded -= OnUnloaded;
      Loaded += OnLoaded;
      OnUnloaded ();
   }

   protected virtual void OnLoaded ()
   {
      var controlModel = ViewModel!.IxsarioControlModel;

      _disposables = [];

      // A burst of ItemsChanged events becomes one call once 125 ms pass with no further change.
      // The call is moved to the dispatcher because the throttle timer fires off the UI thread.
      // Errors go to the empty handler.
      Observable.FromEventPattern<EventHandler, EventArgs> (x => controlModel.ItemsChanged += x, x => controlModel.ItemsChanged -= x)
                .Throttle (TimeSpan.FromMilliseconds (125))
                .ObserveOnDispatcher ()
                .Subscribe (OverlaysChanged, Const.EmptyAction<Exception> ())
                .DisposeWith (_disposables);

      HasLoaded = true;
      RaiseCanExecuteChanged ();
   }

   protected virtual void OnUnloaded ()
   {
      _disposables!.Dispose ();
      _transientModel = null;
      HasLoaded = false;
   }

   protected virtual void OverlaysChanged (System.Reactive.EventPattern<EventArgs> pattern)
   {
      // Skips a change that is handled after unloading has already disposed the subscription.
      if (_disposables!.IsDisposed)
         return;

      _transientModel = ViewModel!.IxsarioControlModel.GetCurrentModel (new Rect ());
      RaiseCanExecuteChanged ();
   }

   #endregion Event Handling Methods

   protected virtual void RaiseCanExecuteChanged ()
   {
      AddZoneCmd.RaiseCanExecuteChanged ();
      AddExclusionZoneCmd.RaiseCanExecuteChanged ();
   }

   protected void OnAddZone ()
   {
      // Middle third of the bounds: with 300 by 300 bounds the corners are (100,100), (200,100),
      // (200,200) and (100,200).
      double horz = Controls.Ixsario.Types.IxsarioModel.MaxBounds.Width  / 3.0;
      double vert = Controls.Ixsario.Types.IxsarioModel.MaxBounds.Height / 3.0;

      Controls.Ixsario.Overlays.Types.RegionOverlay overlay = new (
         [
            new (horz, vert),
            new (horz * 2, vert),
            new (horz * 2, vert * 2),
            new (horz, vert * 2)
         ],
         Controls.Ixsario.Types.Primitives.ClassTypes.Person | Controls.Ixsario.Types.Primitives.ClassTypes.Vehicle);

      overlay.Capabilities.CanDeleteOverlay = true;

      Controls.Ixsario.Types.IxsarioModel model = new ();

      model.Regions.Add (overlay);

      ViewModel!.IxsarioControlModel.AddOverlays (model).RunAsync ();
   }

   protected void OnAddExclusionZone ()
   {
      // Quarter steps: with 300 by 300 bounds the square runs from 75 to 150 on each axis, above
      // and to the left of centre.
      double horz = Controls.Ixsario.Types.IxsarioModel.MaxBounds.Width  / 4.0;
      double vert = Controls.Ixsario.Types.IxsarioModel.MaxBounds.Height / 4.0;

      Controls.Ixsario.Types.IxsarioModel model = new ();
      Controls.Ixsario.Overlays.Types.ExRegionOverlay overlay = new (
         [new (horz, vert), new (horz * 2, vert), new (horz * 2, vert * 2), new (horz, vert * 2)]);

      model.ExRegions.Add (overlay);

      ViewModel!.IxsarioControlModel.AddOverlays (model).RunAsync ();
   }


   protected virtual void RaisePropertiesChanged () { }

   #region INotifyPropertyChanged

   protected void RaisePropertyChanged ([CallerMemberName] string? propertyName = null)
      => PropertyChanged?.Invoke (this, new (propertyName));

   public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

   #endregion INotifyPropertyChanged
}
