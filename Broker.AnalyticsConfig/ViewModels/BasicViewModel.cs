/*
 * Base view model for the analytics configuration views. On construction it captures the creating
 * thread's dispatcher, resolves the shared event aggregator and subscribes one virtual handler to
 * each rule event, all delivered on the UI thread. Subclasses override only the handlers they
 * need, since the base versions do nothing. Destroy removes the same subscriptions. The navigation
 * members make any instance reusable and keep it in its region.
 */
using System.Windows.Threading;
using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Rules;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Regions;
using Broker.Common.Types;
using Prism.Events;

namespace Broker.AnalyticsConfig.ViewModels
{
    internal abstract class BasicViewModel : BindableBase, INavigationAware, IRegionMemberLifetime, IDestructible
    {
        #region Fields and Properties

        /// <summary>
        /// Set in the constructor, so it is the dispatcher of whichever thread constructs the
        /// instance.
        /// </summary>
        protected Dispatcher _mainDispatcher;
        private bool _isReady;

        protected IEventAggregator Aggregator { get; }
    
        /// <summary>
        /// Read from Types.Utilities on each access rather than stored, so it always reflects the
        /// current shared region manager.
        /// </summary>
        protected IRegionManager RegionManager => Types.Utilities.RegionManager; 

        #endregion

        #region Constructor(s)

        public BasicViewModel()
        {
            _mainDispatcher = Dispatcher.CurrentDispatcher;
            
            Aggregator = Utilities.Resolve<IEventAggregator>();
            // The final true keeps a strong reference to the handler, so the aggregator holds this
            // instance until Destroy unsubscribes. UIThread marshals publishes from background
            // threads onto the UI thread.
            Aggregator.GetEvent<AddEditRuleItemChangedEvent>().Subscribe(OnAddEditRuleItemChanged, ThreadOption.UIThread, true);
            Aggregator.GetEvent<SaveRuleRequestEvent>().Subscribe(OnSaveRuleRequest, ThreadOption.UIThread, true);
            Aggregator.GetEvent<SaveRuleRequestCompletedEvent>().Subscribe(OnSaveRuleRequestCompleted, ThreadOption.UIThread, true);
            Aggregator.GetEvent<DeleteRuleRequestEvent>().Subscribe(OnDeleteRuleRequest, ThreadOption.UIThread, true);
            Aggregator.GetEvent<DeleteRuleRequestCompletedEvent>().Subscribe(OnDeleteRuleRequestCompleted, ThreadOption.UIThread, true);
            Aggregator.GetEvent<AddRuleCompletedEvent>().Subscribe(OnAddRuleCompleted, ThreadOption.UIThread, true);
            Aggregator.GetEvent<RuleItemNameChangedEvent>().Subscribe(OnRuleItemNameChanged, ThreadOption.UIThread, true);
            Aggregator.GetEvent<ForceCanSaveEvent>().Subscribe(OnForceCanSave, ThreadOption.UIThread, true);
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Indicates whether the ViewModel has been initialized
        /// </summary>
        public bool IsReady
        {
            get => _isReady;
            set => SetProperty(ref _isReady, value);
        }

        #endregion

        #region Methods
        #region Public
        /// <summary>
        /// Must mirror the constructor's subscriptions one for one: a subscription added there
        /// without its Unsubscribe here stays strongly held by the aggregator. Overrides should
        /// call base.
        /// </summary>
        public virtual void Destroy()
        {
            Aggregator.GetEvent<AddEditRuleItemChangedEvent>().Unsubscribe(OnAddEditRuleItemChanged);
            Aggregator.GetEvent<SaveRuleRequestEvent>().Unsubscribe(OnSaveRuleRequest);
            Aggregator.GetEvent<SaveRuleRequestCompletedEvent>().Unsubscribe(OnSaveRuleRequestCompleted);
            Aggregator.GetEvent<DeleteRuleRequestEvent>().Unsubscribe(OnDeleteRuleRequest);
            Aggregator.GetEvent<DeleteRuleRequestCompletedEvent>().Unsubscribe(OnDeleteRuleRequestCompleted);
            Aggregator.GetEvent<AddRuleCompletedEvent>().Unsubscribe(OnAddRuleCompleted);
            Aggregator.GetEvent<RuleItemNameChangedEvent>().Unsubscribe(OnRuleItemNameChanged);
            Aggregator.GetEvent<ForceCanSaveEvent>().Unsubscribe(OnForceCanSave);
        }

        /// <summary>
        /// Returning true tells Prism it may reuse this existing instance for any navigation
        /// request to the view instead of creating a new one.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
        /// <summary>
        /// True keeps the view in its region after navigating away rather than removing it.
        /// </summary>
        public virtual bool KeepAlive => true;

        #endregion

        #region Protected

        /// <summary>
        /// Empty hook that subclasses override to refresh their commands' CanExecute state.
        /// </summary>
        protected virtual void RaiseCanExecuteChanged()
        {
        }

        protected virtual void OnAddEditRuleItemChanged(IRuleItem? ruleItem)
        {
        }

        protected virtual void OnSaveRuleRequest(IRuleItem? ruleItem)
        {
        }

        protected virtual void OnSaveRuleRequestCompleted(ActionCompletedArgs completedArgs)
        {
        }

        protected virtual void OnDeleteRuleRequest(IRuleItem? ruleItem)
        {
        }

        protected virtual void OnDeleteRuleRequestCompleted(ActionCompletedArgs completedArgs)
        {
        }

        protected virtual void OnAddRuleCompleted(ActionCompletedArgs completedArgs)
        {
        }

        protected virtual void OnRuleItemNameChanged(string newName)
        {
        }
        /// <summary>
        /// A nullable flag, so overrides must handle null as well as true and false.
        /// </summary>
        protected virtual void OnForceCanSave(bool? canSave)
        {
        }
        #endregion

        #endregion
    }
}
