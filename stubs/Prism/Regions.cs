// Stand-in for Prism's regions and region navigation (Prism is not served here).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Prism.Ioc;
using Prism.Navigation;

namespace Prism.Regions
{
    /// <summary>
    /// Regions, region collections and navigation modelled on Prism but more lenient. Duplicate
    /// adds, removing an absent view, deactivating in an all-active region and registering a region
    /// name twice do not throw here, where Prism throws.
    /// </summary>
    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);

        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IRegionMemberLifetime
    {
        bool KeepAlive { get; }
    }

    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        /// <summary>
        /// Only Add and enumeration are offered, and duplicate keys are kept side by side; Prism's
        /// parameters also look up values by key and are filled from a URI query string.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> _entries = new();

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NavigationContext
    {
        public NavigationContext(Uri uri, NavigationParameters parameters)
        {
            Uri = uri;
            Parameters = parameters ?? new NavigationParameters();
        }

        public Uri Uri { get; }

        public NavigationParameters Parameters { get; }
    }

    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    public interface IRegion
    {
        string Name { get; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        IRegionManager RegionManager { get; set; }

        void Add(object view, string viewName);

        void Remove(object view);

        void RemoveAll();

        void Activate(object view);

        void Deactivate(object view);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager CreateRegionManager();

        void RequestNavigate(string regionName, string source);

        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);
    }

    /// <summary>View names registered for navigation and the view types behind them.</summary>
    internal static class NavigationTargets
    {
        private static readonly ConcurrentDictionary<string, Type> Types = new();

        public static void Add(string name, Type viewType) => Types[name] = viewType;

        public static Type Find(string name) => Types.TryGetValue(name, out var type) ? type : null;
    }

    internal sealed class ViewsCollection : IViewsCollection
    {
        private readonly ObservableCollection<object> _items;

        public ViewsCollection(ObservableCollection<object> items)
        {
            _items = items;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add => _items.CollectionChanged += value;
            remove => _items.CollectionChanged -= value;
        }

        public bool Contains(object value) => _items.Contains(value);

        public IEnumerator<object> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Holds views and the active ones. A single-active region (a ContentControl) deactivates the
    /// previous view on activation; a deactivated view whose view or view model has KeepAlive false
    /// is removed, and a removed view and its view model are destroyed.
    /// </summary>
    public class Region : IRegion
    {
        private readonly ObservableCollection<object> _views = new();
        private readonly ObservableCollection<object> _activeViews = new();
        private readonly Dictionary<object, string> _viewNames = new();

        public Region(string name, bool singleActive = true)
        {
            Name = name;
            SingleActive = singleActive;
            Views = new ViewsCollection(_views);
            ActiveViews = new ViewsCollection(_activeViews);
        }

        public string Name { get; }

        public bool SingleActive { get; }

        public IViewsCollection Views { get; }

        public IViewsCollection ActiveViews { get; }

        public IRegionManager RegionManager { get; set; }

        public void Add(object view, string viewName)
        {
            // A view already present is ignored and a reused name is overwritten; Prism throws
            // InvalidOperationException for either.
            if (_views.Contains(view))
                return;
            _views.Add(view);
            _viewNames[view] = viewName;
        }

        public void Remove(object view)
        {
            _activeViews.Remove(view);
            // A view not in the region is ignored here; Prism throws ArgumentException.
            if (!_views.Remove(view))
                return;
            _viewNames.Remove(view);
            ForViewAndViewModel<IDestructible>(view, d => d.Destroy());
        }

        public void RemoveAll()
        {
            foreach (var view in _views.ToList())
                Remove(view);
        }

        public void Activate(object view)
        {
            if (!_views.Contains(view))
                throw new ArgumentException("The view is not in the region.", nameof(view));
            if (_activeViews.Contains(view))
                return;
            if (SingleActive)
                foreach (var active in _activeViews.ToList())
                    Deactivate(active);
            _activeViews.Add(view);
        }

        public void Deactivate(object view)
        {
            // This also runs in a region that is not single-active, where Prism throws
            // InvalidOperationException.
            if (_activeViews.Remove(view) && !KeepAlive(view))
                Remove(view);
        }

        /// <summary>
        /// Tells the active views they are left, reuses a view of the target that accepts the
        /// context or creates one through the container, activates it and tells it it was reached.
        /// </summary>
        public void RequestNavigate(string target, NavigationParameters navigationParameters)
        {
            // The whole target string serves as both the URI and the view name; Prism splits a
            // query string off into the parameters before matching views.
            var context = new NavigationContext(new Uri(target, UriKind.RelativeOrAbsolute), navigationParameters);
            foreach (var active in _activeViews.ToList())
                ForViewAndViewModel<INavigationAware>(active, n => n.OnNavigatedFrom(context));

            var targetType = NavigationTargets.Find(target);
            // Besides the type name or full name that Prism matches, a view also matches by the
            // type registered for navigation under this name or by the name it was added with.
            var view = _views.FirstOrDefault(v =>
                (v.GetType() == targetType || v.GetType().Name == target || v.GetType().FullName == target ||
                 (_viewNames.TryGetValue(v, out var name) && name == target)) &&
                ViewAndViewModel(v).OfType<INavigationAware>().All(n => n.IsNavigationTarget(context)));
            if (view == null)
            {
                view = ContainerLocator.Container.Resolve(typeof(object), target);
                Add(view, target);
            }

            Activate(view);
            ForViewAndViewModel<INavigationAware>(view, n => n.OnNavigatedTo(context));
        }

        private static bool KeepAlive(object view) =>
            ViewAndViewModel(view).OfType<IRegionMemberLifetime>().FirstOrDefault()?.KeepAlive ?? true;

        private static void ForViewAndViewModel<T>(object view, Action<T> action)
        {
            foreach (var item in ViewAndViewModel(view).OfType<T>())
                action(item);
        }

        /// <summary>The view, then its DataContext (read by name so no UI assembly is needed here).</summary>
        private static IEnumerable<object> ViewAndViewModel(object view)
        {
            yield return view;
            var dataContext = view.GetType().GetProperty("DataContext")?.GetValue(view);
            if (dataContext != null && !ReferenceEquals(dataContext, view))
                yield return dataContext;
        }
    }

    internal sealed class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> _regions = new();
        private readonly IRegionManager _owner;

        public RegionCollection(IRegionManager owner)
        {
            _owner = owner;
        }

        public IRegion this[string regionName]
        {
            get
            {
                lock (_regions)
                    return _regions.TryGetValue(regionName, out var region)
                        ? region
                        : throw new KeyNotFoundException($"No region named '{regionName}'.");
            }
        }

        /// <summary>A region registered under a name already in use replaces the older one.</summary>
        public void Add(IRegion region)
        {
            // Prism throws ArgumentException for a name already registered instead of replacing
            // the older region.
            lock (_regions)
            {
                if (_regions.TryGetValue(region.Name, out var old) && old != region)
                    old.RegionManager = null;
                _regions[region.Name] = region;
            }

            region.RegionManager = _owner;
        }

        public bool Remove(string regionName)
        {
            lock (_regions)
            {
                if (!_regions.TryGetValue(regionName, out var region))
                    return false;
                _regions.Remove(regionName);
                region.RegionManager = null;
                return true;
            }
        }

        public bool ContainsRegionWithName(string regionName)
        {
            lock (_regions)
                return _regions.ContainsKey(regionName);
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            lock (_regions)
                return _regions.Values.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A registry of regions by name. The RegionName attached property makes a ContentControl or
    /// ItemsControl host a region in the nearest RegionManager set on it or an ancestor.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnHostChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null, OnHostChanged));

        public RegionManager()
        {
            Regions = new RegionCollection(this);
        }

        public IRegionCollection Regions { get; }

        public static string GetRegionName(DependencyObject regionTarget) => (string)regionTarget.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject regionTarget, string regionName) =>
            regionTarget.SetValue(RegionNameProperty, regionName);

        public static IRegionManager GetRegionManager(DependencyObject target) => (IRegionManager)target.GetValue(RegionManagerProperty);

        public static void SetRegionManager(DependencyObject target, IRegionManager value) => target.SetValue(RegionManagerProperty, value);

        public IRegionManager CreateRegionManager() => new RegionManager();

        public void RequestNavigate(string regionName, string source) => RequestNavigate(regionName, source, null);

        /// <summary>Like Prism without a callback, a missing region or a failed navigation is only traced.</summary>
        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            if (!Regions.ContainsRegionWithName(regionName) || Regions[regionName] is not Region region)
            {
                Trace.TraceWarning($"Navigation to '{source}' skipped: no region '{regionName}'.");
                return;
            }

            try
            {
                region.RequestNavigate(source, navigationParameters);
            }
            catch (Exception e)
            {
                Trace.TraceError($"Navigation to '{source}' in region '{regionName}' failed: {e}");
            }
        }

        private static void OnHostChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (GetRegionName(d) != null)
                RegionHost.Attach(d);
        }
    }
}
