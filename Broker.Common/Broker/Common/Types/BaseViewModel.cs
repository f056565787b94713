using Broker.Common.Extensions;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Regions;
using System.ComponentModel;

namespace Broker.Common.Types
{
    /// <summary>
    /// BaseViewModel provides a base for all the UserControls
    /// </summary>
    /// <NOTE>
    /// <BindableBase>
    /// BindableBase implements INotifyProperty, which makes all the properties bindable, 
    /// so we can observe for changes on the proeprty.
    /// </BindableBase>
    /// <INavigationAware>
    /// INavigationAware adds support for navigation,
    /// </INavigationAware>
    /// <IRegionMemberLifetime>
    /// Implementing IRegionMemberLifetime on your View will cause Prism to clean up
    /// the region memberv automatically.
    /// </IRegionMemberLifetime>
    public class BaseViewModel : BindableBase, INavigationAware, IRegionMemberLifetime, IDestructible
    {
        /// <summary>
        /// EventAggregator is a simplified way to publish and subscribe to events
        /// Essentely, the EventAggregator is a means of decoupling publishers from consumers
        /// </summary>
        public IEventAggregator EventAggregator => ContainerLocator.Container.Resolve<IEventAggregator>();

        /// <summary>
        /// RegionManager manages all the regions in the application.
        /// The whole idea behind the RegionManager is that you can define
        /// the regions in the UI/Shell where you will display your User Controls,
        /// and that User Control will implement IRegionMemberLifetime/BaseViewModel
        /// </summary>
        public IRegionManager RegionManager => Utilities.RegionManager;

        /// <summary>
        /// Called to destroy the instance
        /// </summary>
        public virtual void Destroy() { }

        /// <summary>
        /// IsNavigationTarget is called to detemine if the view is the target of the navigation                
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext) => true;

        /// <summary>
        /// OnNavigatedFrom is called when the view is navigated away from.
        /// </summary>
        public virtual void OnNavigatedFrom(NavigationContext navigationContext) { }

        /// <summary>
        /// OnNavigatedTo is called when the view is navigated to.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext) { }

        /// <summary>
        /// Keep the instance alive after the region navigates away from it
        /// </summary>
        public virtual bool KeepAlive => true;
    }
}
