/*
 * Declares the analytics configuration plug-in to the Milestone host with a fixed id, a localized
 * name and manufacturer, an analytics icon and the assembly's version. It adds the analytics
 * configuration module, initialized when available, and registers the camera tab view as a
 * Management Client tab item under the plug-in's name. The lifecycle overrides for initialization,
 * setup, teardown, login and logout each defer only to the base entry point, so any added
 * behaviour belongs in them after the base call.
 */
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Broker.AnalyticsConfig;
using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;
using Broker.Common.Services.Injection;
using Broker.Common.Services.Onvif;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Milestone;
using Broker.Milestone.Types;
using Milestone.AnalyticsConfig.Views;
using Prism.Ioc;
using Prism.Modularity;
using VideoOS.Platform.ConfigurationItems;
using Timer = System.Timers.Timer;

namespace Milestone.AnalyticsConfig
{
    internal class Plugin : Entrypoint
    {
        public override System.Guid                MipId               { get; } = System.Guid.Parse("52F9589F-B990-48A9-84F8-1C7353B2937E");
        public override string                     MipName             { get; } = Resources.Locales.Strings.AnalyticsConfigurationTitle;
        /// <summary>
        /// The image is the fifth constructor argument; the first four are left null.
        /// </summary>
        public override MipImage                   MipIcon             { get; } = new(null, null, null, null, Properties.Resources.Analytics);
        public override string                     MipManufacturer     { get; } = Resources.Locales.Strings.DranetiaTitle;
        public override string                     MipVersion          { get; } = GetVersion();

        public Plugin() : base(Assembly.GetExecutingAssembly().Location)
        {
        }

        public override void RegisterModules(IModuleCatalog moduleCatalog)
        {
            base.RegisterModules(moduleCatalog);
            moduleCatalog.AddModule<AnalyticsConfigModule>(InitializationMode.WhenAvailable);
        }

        public override void RegisterTypes(IInjectionRegistry registry)
        {
            base.RegisterTypes(registry);
            // The tab item is keyed by PluginName, which the base entry point provides.
            registry.RegisterSingletonOnce<Broker.Milestone.Plugins.Admin.MCTabItemPlugin, CameraTabView>(PluginName);
        }

        public override void OnInitialized(IInjectionProvider provider)
        {
            base.OnInitialized(provider);
        }

        public override Task Setup()
        {
            return base.Setup();
        }

        public override Task Teardown()
        {
            return base.Teardown();
        }

        public override Task LoggedIn()
        {
            return base.LoggedIn();
        }

        public override Task LoggedOut()
        {
            return base.LoggedOut();
        }

        /// <summary>
        /// The version has all four assembly parts, for example 2.1.0.0.
        /// </summary>
        private static string GetVersion()
        {
            System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return version.ToString();
        }
    }
}
