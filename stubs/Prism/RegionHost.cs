// Stand-in for Prism's region adapters (Prism is not served here); runs only with WPF controls.
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Prism.Regions
{
    /// <summary>Shows a region in its control and registers it with the nearest region manager.</summary>
    internal static class RegionHost
    {
        /// <summary>
        /// Hooks a region into its control. A ContentControl shows the first active view, and any
        /// other ItemsControl, a TabControl included, lists all views with no selection kept in
        /// step. Any other control only gets a trace warning, where Prism fails with an exception.
        /// </summary>
        private static readonly DependencyProperty HostedRegionProperty = DependencyProperty.RegisterAttached(
            "HostedRegion", typeof(Region), typeof(RegionHost), new PropertyMetadata(null));

        public static void Attach(DependencyObject control)
        {
            var name = RegionManager.GetRegionName(control);
            var manager = FindRegionManager(control);
            if (manager == null)
            {
                // Not in the tree yet: look again once loaded.
                if (control is FrameworkElement { IsLoaded: false } element)
                {
                    element.Loaded -= OnLoaded;
                    element.Loaded += OnLoaded;
                }

                return;
            }

            var region = (Region)control.GetValue(HostedRegionProperty);
            if (region == null || region.Name != name)
            {
                region?.RegionManager?.Regions.Remove(region.Name);
                region = CreateRegion(control, name);
                if (region == null)
                    return;
                control.SetValue(HostedRegionProperty, region);
            }

            if (region.RegionManager == manager)
                return;
            if (region.RegionManager?.Regions.ContainsRegionWithName(name) == true && region.RegionManager.Regions[name] == region)
                region.RegionManager.Regions.Remove(name);
            manager.Regions.Add(region);
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            element.Loaded -= OnLoaded;
            if (RegionManager.GetRegionName(element) != null)
                Attach(element);
        }

        private static Region CreateRegion(DependencyObject control, string name)
        {
            switch (control)
            {
                case ContentControl contentControl:
                {
                    var region = new Region(name);
                    region.ActiveViews.CollectionChanged += (_, _) => contentControl.Content = region.ActiveViews.FirstOrDefault();
                    return region;
                }
                case ItemsControl itemsControl:
                {
                    var region = new Region(name, false);
                    // ItemsSource is overwritten without a check; Prism throws when the
                    // ItemsControl is already bound to an ItemsSource.
                    itemsControl.ItemsSource = region.Views;
                    region.Views.CollectionChanged += (_, e) =>
                    {
                        if (e.Action == NotifyCollectionChangedAction.Add)
                            foreach (var view in e.NewItems)
                                region.Activate(view);
                    };
                    return region;
                }
                default:
                    Trace.TraceWarning($"Region '{name}' needs a ContentControl or an ItemsControl, not {control.GetType()}.");
                    return null;
            }
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            for (var current = element; current != null; current = Parent(current))
                if (RegionManager.GetRegionManager(current) is { } manager)
                    return manager;
            return null;
        }

        private static DependencyObject Parent(DependencyObject element) =>
            LogicalTreeHelper.GetParent(element) ?? (element is Visual ? VisualTreeHelper.GetParent(element) : null);
    }
}
