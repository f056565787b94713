/*
 * Prism module for analytics configuration: RegisterTypes adds four views as navigation targets
 * plus the SDK-invoke and rule-parser services, and OnInitialized, which Prism runs after
 * registration, merges a global style dictionary into the running application. The static
 * constructor and the Theme property hold process-wide settings shared by every instance of the
 * module.
 */
using System.Net;
using System.Windows;

using Broker.AnalyticsConfig.Services.RuleParser;
using Broker.AnalyticsConfig.Services.SdkInvoke;
using Broker.AnalyticsConfig.Views;
using Broker.Common.Extensions;
using Broker.Common.Services.SdkInvoke;

using Prism.Ioc;
using Prism.Modularity;

namespace Broker.AnalyticsConfig;

public class AnalyticsConfigModule : IModule
{
    static AnalyticsConfigModule()
    {
        // Runs once before the type is first used; with Expect: 100-continue off, requests with a
        // body send it at once instead of waiting for the server's interim reply.
        ServicePointManager.Expect100Continue = false; // set static property SetExpect100Continue=false to all web requests. (speed up https connect)
    }

    public enum Themes
    {
        Default,
        Lantedor,
    }
    public static Themes Theme { get; set; } = Themes.Default;

    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        _ = containerRegistry.RegisterForNavigation<DashboardView>(nameof(DashboardView));
        _ = containerRegistry.RegisterForNavigation<AddEditTemplateView>(nameof(AddEditTemplateView));
        _ = containerRegistry.RegisterForNavigation<AddEditWelneriaView>();
        _ = containerRegistry.RegisterForNavigation<AddEditUnityView>();

        _ = containerRegistry.RegisterSingletonOnce<ISdkInvokeService, SdkInvokeService>();
        _ = containerRegistry.RegisterOnce<IRuleParserService, RuleParserService>();
    }

    public void OnInitialized(IContainerProvider containerProvider)
    {
        foreach (var d in new ResourceDictionary[]
        {
            new() {Source = new System.Uri("pack://application:,,,/Broker.AnalyticsConfig;component/Themes/Styles/Global.xaml")},
        })
        {
            d.AddToCurrentApplication();
        }
    }
}
