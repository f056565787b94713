/*
 * The assistant's module: the theme its views load, and its view model bound to the host's
 * "CustomElevateService" (the plain ElevateService unless the host registers its own).
 */
using Broker.Common.Services.Elevate;
using Broker.ElevateAssistant.ViewModels;

using Prism.Ioc;
using Prism.Modularity;

namespace Broker.ElevateAssistant;

public class ElevateAssistantModule : IModule {
	public enum Themes {
		Default,
		Lantedor,
	}

	public static Themes Theme { get; set; } = Themes.Default;

	public void RegisterTypes(IContainerRegistry containerRegistry) {
		_ = containerRegistry.Register<ElevateManagerViewModel>(c =>
			new ElevateManagerViewModel(c.Resolve<IElevateService>("CustomElevateService")));
	}

	public void OnInitialized(IContainerProvider containerProvider) { }
}
