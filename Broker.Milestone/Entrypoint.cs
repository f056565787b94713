/*
 * Bridges a plugin into the video platform's PluginDefinition. Derived classes supply identity
 * through the abstract Mip members. Init runs the bootstrapper, registers log-on and log-off
 * receivers, then resolves plugins from the container keyed by PluginName and adds them to the
 * collections the platform reads, choosing Smart Client or Administration kinds by environment
 * type. The log-on receiver starts message communication for the master site and sets up
 * IMipService; the log-off receiver tears the service down and stops communication. Close
 * unregisters the receivers, and the synchronous platform callbacks drive the async hooks by
 * blocking on them through RunSync.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Broker.Common;
using Broker.Common.Extensions;
using Broker.Common.Interfaces;
using Broker.Common.Services.Injection;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Milestone.Managers;
using Broker.Milestone.Plugins.Admin;
using Broker.Milestone.Plugins.Client;
using Broker.Milestone.Plugins.Client.SearchTypes;
using Broker.Milestone.Services.Mip;
using Broker.Milestone.Services.MipVersion;
using Broker.Milestone.Services.Onvif;
using Broker.Milestone.Types;
using Prism.Ioc;
using Prism.Modularity;
using VideoOS.Platform;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Search;
using static Prism.Ioc.ContainerLocator;

namespace Broker.Milestone;

public abstract class Entrypoint: PluginDefinition, IEntrypoint
{
    /*********************************************************/
    /*** E X T E N S I B I L I T Y   P O I N T S  (BEGIN)  ***/
    /*******************************************************/
    public abstract Guid MipId { get; }

    public abstract string MipName { get; }

    /// <summary>
    /// Icon returns this object's Image, so a subclass must supply a non-null MipIcon.
    /// </summary>
    public abstract MipImage MipIcon { get; }

    public abstract string MipManufacturer { get; }

    public abstract string MipVersion { get; }

    /*******************************************************/
    /*** E X T E N S I B I L I T Y   P O I N T S  (END)   ***/
    /*********************************************************/

    private readonly List<SearchAgentPlugin> _searchAgentPlugins;
    /// <summary>
    /// Backing lists for SearchAgentPlugins and SearchUserControlsPlugins, which expose them only
    /// as IEnumerable; only Init adds to them.
    /// </summary>
    private readonly List<SearchUserControlsPlugin> _searchUserControlsPlugins;
    /// <summary>
    /// Receiver handles returned by RegisterReceiver in Setup, kept so Teardown can unregister each
    /// one.
    /// </summary>
    private readonly List<object> _subscriptions;

    /// <summary>
    /// Every exposed collection is created here empty because its override is get-only; Init fills
    /// them once the environment type is known, and pluginPath fixes PluginName, the key for every
    /// container lookup.
    /// </summary>
    protected Entrypoint(string pluginPath)
    {
        _searchAgentPlugins = new List<SearchAgentPlugin>();
        _searchUserControlsPlugins = new List<SearchUserControlsPlugin>();
        _subscriptions = new List<object>();

        ViewItemPlugins = new List<ViewItemPlugin>();
        SettingsPanelPlugins = new Collection<SettingsPanelPlugin>();
        ItemNodes = new List<ItemNode>();
        TabPlugins = new List<TabPlugin>();
        BackgroundPlugins = new List<BackgroundPlugin>();
        ViewItemToolbarPlugins = new List<ViewItemToolbarPlugin>();

        PluginPath = pluginPath;
    }

    #region PluginDefinition Abstract Overrides

    public sealed override List<ViewItemPlugin> ViewItemPlugins { get; }

    public sealed override Collection<SettingsPanelPlugin> SettingsPanelPlugins { get; }

    public sealed override List<ItemNode> ItemNodes { get; }

    public sealed override ICollection<TabPlugin> TabPlugins { get; }

    public sealed override List<BackgroundPlugin> BackgroundPlugins { get; }

    public sealed override List<ViewItemToolbarPlugin> ViewItemToolbarPlugins { get; }

    public sealed override IEnumerable<SearchAgentPlugin> SearchAgentPlugins => _searchAgentPlugins;

    public sealed override IEnumerable<SearchUserControlsPlugin> SearchUserControlsPlugins =>
        _searchUserControlsPlugins;

    /// <summary>
    /// Id, Name, Icon, Manufacturer and VersionString are sealed and forward to the abstract Mip
    /// members, so subclasses set identity only through those.
    /// </summary>
    public sealed override Guid Id => MipId;

    public sealed override string Name => MipName;

    public sealed override System.Drawing.Image Icon => MipIcon.Image;

    public sealed override string Manufacturer => MipManufacturer;

    public sealed override string VersionString => MipVersion;

    /// <summary>
    /// In Administration with a tree plugin registered under PluginName, the shared node takes the
    /// tree root's MipName; in every other case it falls back to Name.
    /// </summary>
    public override string SharedNodeName
    {
        get
        {
            var name = Name;
            if (EnvironmentManager.Instance.EnvironmentType == EnvironmentType.Administration &&
                Container.IsRegistered<MCTreePlugin>(PluginName))
                name = Container.Resolve<MCTreePlugin>(PluginName).Root.MipName;

            return name;
        }
    }

    #endregion

    public string PluginPath { get; }

    /// <summary>
    /// Key for all keyed container lookups, taken as PluginPath's file name without extension; for
    /// example Plugins\Camera.dll gives Camera.
    /// </summary>
    public string PluginName => Path.GetFileNameWithoutExtension(PluginPath);

    public virtual void RegisterModules(IModuleCatalog moduleCatalog)
    {
    }

    /// <summary>
    /// IMipService registered here is what LoggedIn and LoggedOut resolve, so an override that
    /// skips base must register IMipService itself or those resolves fail.
    /// </summary>
    public virtual void RegisterTypes(IInjectionRegistry registry)
    {
        registry.RegisterSingletonOnce<IMipService, MipService>();
        registry.RegisterSingletonOnce<IMipVersionService, MipVersionService>();
        registry.Register<Common.Services.Onvif.Types.Snapshots.ISnapshotService, MilestoneSnapshotService>();
    }

    public virtual void OnInitialized(IInjectionProvider provider)
    {
    }

    public virtual Task Setup()
    {
        Utilities.CreateLogger<Entrypoint>()
            .LogInfo(nameof(Setup));

        // Subscribes to the application log-on and log-off indications; the returned handles go
        // into _subscriptions so Teardown can release them.
        var loggedin = EnvironmentManager.Instance.RegisterReceiver(AppLogin,
            new MessageIdFilter(MessageId.System.ApplicationLoggedOnIndication));
        var loggedout = EnvironmentManager.Instance.RegisterReceiver(AppLogout,
            new MessageIdFilter(MessageId.System.ApplicationLoggedOffIndication));

        _subscriptions.AddRange(new[] { loggedin, loggedout });

        return Task.CompletedTask;
    }

    public virtual Task Teardown()
    {
        Utilities.CreateLogger<Entrypoint>()
            .LogInfo(nameof(Teardown));

        // Unregisters every receiver Setup added and clears the list, so a second Teardown does
        // nothing and a later Setup starts from an empty list.
        foreach (var subscription in _subscriptions)
            EnvironmentManager.Instance.UnRegisterReceiver(subscription);
        _subscriptions.Clear();

        return Task.CompletedTask;
    }

    public virtual async Task LoggedIn()
    {
        Utilities.CreateLogger<Entrypoint>()
            .LogInfo(nameof(LoggedIn));

        // Message communication for the master site starts before IMipService.Setup runs;
        // LoggedOut reverses this order.
        MessageCommunicationManager.Start(EnvironmentManager.Instance.MasterSite.ServerId);

        await Container.Resolve<IMipService>()
            .Setup();
    }

    public virtual async Task LoggedOut()
    {
        Utilities.CreateLogger<Entrypoint>()
            .LogInfo(nameof(LoggedOut));

        // The service is torn down before communication for the master site stops, the reverse of
        // LoggedIn.
        await Container.Resolve<IMipService>()
            .Teardown();

        MessageCommunicationManager.Stop(EnvironmentManager.Instance.MasterSite.ServerId);
    }

    public sealed override void Init()
    {
        base.Init();

        // The bootstrapper runs before Setup and before the keyed container lookups below; if it
        // throws, InitBootstrapper logs and rethrows, so Init ends without filling any plugin
        // collection.
        InitBootstrapper();
        // Init is synchronous while Setup returns a task, so RunSync blocks until Setup completes.
        TskExtensions.RunSync(Setup);

        // Smart Client only: each plugin kind registered under PluginName is resolved and added,
        // wrapped in a manager where the platform collection needs one; unregistered kinds are
        // skipped, so one Init call adds at most one entry per collection.
        if (EnvironmentManager.Instance.EnvironmentType == EnvironmentType.SmartClient)
        {
            if (Container.IsRegistered<SCCellPlugin>(PluginName))
            {
                var plugin = Container.Resolve<SCCellPlugin>(PluginName);

                ViewItemPlugins.Add(new ViewItemPluginMgr(plugin));
            }

            if (Container.IsRegistered<SCSettingsPlugin>(PluginName))
            {
                var plugin = Container.Resolve<SCSettingsPlugin>(PluginName);

                SettingsPanelPlugins.Add(new SettingsPanelPluginMgr(plugin));
            }

            if (Container.IsRegistered<SCSearchPlugin>(PluginName))
            {
                var plugin = Container.Resolve<SCSearchPlugin>(PluginName);

                _searchAgentPlugins.Add(new SearchAgentPluginMgr(plugin));
            }

            if (Container.IsRegistered<SearchUserControlsPluginItem>(PluginName))
            {
                var item = Container.Resolve<SearchUserControlsPluginItem>(PluginName);

                _searchUserControlsPlugins.Add(item);
            }

            if (Container.IsRegistered<SCBackgroundPlugin>(PluginName))
            {
                var plugin = Container.Resolve<SCBackgroundPlugin>(PluginName);

                BackgroundPlugins.Add(plugin);
            }

            if (Container.IsRegistered<SCViewItemToolbarPlugin>(PluginName))
            {
                var plugin = Container.Resolve<SCViewItemToolbarPlugin>(PluginName);

                ViewItemToolbarPlugins.Add(plugin);
            }
        }

        // Administration only: the tree plugin becomes an ItemNode built from its Root and its
        // Items copied to an array, and a tab plugin is wrapped in a TabPluginMgr.
        if (EnvironmentManager.Instance.EnvironmentType == EnvironmentType.Administration)
        {
            if (Container.IsRegistered<MCTreePlugin>(PluginName))
            {
                var plugin = Container.Resolve<MCTreePlugin>(PluginName);

                ItemNodes.Add(
                    new ItemNodeMgr(plugin.Root, plugin.Items.OrEmpty()
                        .ToArray()));
            }

            if (Container.IsRegistered<MCTabItemPlugin>(PluginName))
            {
                var plugin = Container.Resolve<MCTabItemPlugin>(PluginName);

                TabPlugins.Add(
                    new TabPluginMgr(plugin));
            }
        }
    }

    public sealed override void Close()
    {
        // Receivers are unregistered before the platform's own close runs.
        TskExtensions.RunSync(Teardown);
        base.Close();
    }

    /// <summary>
    /// Returns an empty UserControl only in Administration when a tree plugin is registered under
    /// PluginName; in every other case the result is null.
    /// </summary>
    public override System.Windows.Forms.UserControl GenerateUserControl()
    {
        System.Windows.Forms.UserControl control = null;
        if (EnvironmentManager.Instance.EnvironmentType == EnvironmentType.Administration &&
            Container.IsRegistered<MCTreePlugin>(PluginName))
            return new System.Windows.Forms.UserControl();

        return control;
    }

    /// <summary>
    /// Receiver callback for the log-on indication; it blocks on LoggedIn and returns null as the
    /// receiver result.
    /// </summary>
    private object AppLogin(Message message, FQID destination, FQID sender)
    {
        TskExtensions.RunSync(LoggedIn);
        return null;
    }

    /// <summary>
    /// Receiver callback for the log-off indication; it blocks on LoggedOut and returns null.
    /// </summary>
    private object AppLogout(Message message, FQID destination, FQID sender)
    {
        TskExtensions.RunSync(LoggedOut);
        return null;
    }

    /// <summary>
    /// On failure, records the exception and the loaded assemblies in Entrypoint-.log under the
    /// bootstrapper's log directory before rethrowing.
    /// </summary>
    private void InitBootstrapper()
    {
        try
        {
            var bootstrapper = new Bootstrapper(this);
            bootstrapper.Run();
        }
        catch (Exception e)
        {
            // Each non-dynamic assembly is listed as name, version and location; dynamic
            // assemblies are skipped because they are not loaded from a file.
            var paths = AppDomain.CurrentDomain.GetAssemblies()
                .Where(x => !x.IsDynamic)
                .Select(x => $"{x.GetName()?.Name} - {x.GetName()?.Version} - {x.Location}")
                .ToList();

            SafeFile.AppendText(Path.Combine(Bootstrapper.LogDir, "Entrypoint-.log"),
                e.ToDetailedString() + Environment.NewLine + string.Join(Environment.NewLine, paths));

            // throw; keeps the original stack trace and lets the failure propagate out of Init.
            throw;
        }
    }
}
