/*
 * Prism module that registers four views for navigation and an SDK invoke service with the
 * container. Once Prism has run RegisterTypes and then OnInitialized, it adds the global style
 * dictionary to the application. The static constructor runs once, before the type is first used.
 */
using Broker.Common.Extensions;
using Prism.Ioc;
using Prism.Modularity;
using System;
using System.Net;
using System.Windows;
using Prism.Regions;
using Broker.Common.Services.SdkInvoke;

namespace Broker.Ui;

public class Module : IModule
{
    public static Module.Themes Theme { get; set; }
    
    public enum Themes
    {
        Default,
        Lantedor
    }

	public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.RegisterForNavigation<Views.DashboardView>();
        containerRegistry.RegisterForNavigation<Views.AddEditTemplateView>();
        containerRegistry.RegisterForNavigation<Views.AddEditWelneriaView>();
        containerRegistry.RegisterForNavigation<Views.AddEditUnityView>();

        containerRegistry.RegisterSingletonOnce<ISdkInvokeService, Services.SdkInvoke.SdkInvokeService>();
    }

	static Module()
    {
        // This setting is process-wide, so HTTP requests with a body go out without waiting for a
        // 100 Continue reply from the server.
        ServicePointManager.Expect100Continue = false;
        Theme = Themes.Default;
	}

	public void OnInitialized(IContainerProvider containerProvider)
    {
        var dictionaries = new ResourceDictionary[]
        {
			new ResourceDictionary { Source = new Uri("pack://application:,,,/Broker.Ui;component/Themes/Styles/Global.xaml") },
		};

        foreach (var dictionary in dictionaries)
            dictionary.AddToCurrentApplication();
    }
}
