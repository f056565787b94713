/*
 * Provides the common base for the rule view models. The constructor resolves the shared
 * IEventAggregator and subscribes eight rule events to virtual handlers that do nothing by
 * default: the add/edit item change, the save and delete requests and their completions, add
 * completion, the name change and forced can-save. Each subscription is delivered on the UI thread
 * and holds a strong reference, so the aggregator keeps the instance reachable until Destroy
 * removes all eight. It also gives Prism navigation defaults: it is always a navigation target, it
 * is kept alive, and its navigation hooks are empty.
 */
using Broker.Ui.Events;
using Broker.Ui.Rules;
using Broker.Ui.Types;

using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Regions;

namespace Broker.Ui.ViewModels;

/// <summary>
/// Prism 框架的基础视图模型类，提供视图模型的基础功能支持
/// 实现了导航感知、区域成员生命周期和可销毁接口
/// </summary>
internal abstract class BasicViewModel : BindableBase, INavigationAware, IRegionMemberLifetime, IDestructible
{
    /// <summary>
    /// Backing field for IsReady; nothing in this class sets it, so it stays false until a derived
    /// class changes it.
    /// </summary>
    private bool _isReady;

    /// <summary>
    /// 初始化 <see cref="BasicViewModel" /> 类的新实例
    /// 负责初始化全局事件聚合器并订阅相关事件通知
    /// </summary>
    public BasicViewModel()
    {
        // The aggregator is resolved once through Utilities, so this instance publishes and
        // subscribes on the same aggregator as the rest of the application.
        Aggregator = Utilities.Resolve<IEventAggregator>();
        // ThreadOption.UIThread delivers the handler on the UI thread so it can update bound
        // properties, and true keeps a strong reference to this subscriber.
        Aggregator.GetEvent<AddEditRuleItemChangedEvent>()
                  .Subscribe(OnAddEditRuleItemChanged, ThreadOption.UIThread, true);

        Aggregator.GetEvent<SaveRuleRequestEvent>()
                  .Subscribe(OnSaveRuleRequest, ThreadOption.UIThread, true);

        Aggregator.GetEvent<SaveRuleRequestCompletedEvent>()
                  .Subscribe(OnSaveRuleRequestCompleted, ThreadOption.UIThread, true);

        Aggregator.GetEvent<DeleteRuleRequestEvent>()
                  .Subscribe(OnDeleteRuleRequest, ThreadOption.UIThread, true);

        Aggregator.GetEvent<DeleteRuleRequestCompletedEvent>()
                  .Subscribe(OnDeleteRuleRequestCompleted, ThreadOption.UIThread, true);

        Aggregator.GetEvent<AddRuleCompletedEvent>()
                  .Subscribe(OnAddRuleCompleted, ThreadOption.UIThread, true);

        Aggregator.GetEvent<RuleItemNameChangedEvent>()
                  .Subscribe(OnRuleItemNameChanged, ThreadOption.UIThread, true);

        Aggregator.GetEvent<ForceCanSaveEvent>()
                  .Subscribe(OnForceCanSave, ThreadOption.UIThread, true);
    }

    /// <summary>
    /// 获取事件聚合器，用于在应用程序组件之间发布和订阅事件
    /// </summary>
    protected IEventAggregator Aggregator { get; }

    /// <summary>
    /// 获取区域管理器，用于在UI区域中进行导航和管理
    /// </summary>
    protected IRegionManager RegionManager => Utilities.RegionManager;
        
    /// <summary>
    /// 获取或设置一个值，该值指示视图模型是否已准备好进行操作
    /// </summary>
    public bool IsReady
    {
        // SetProperty raises PropertyChanged only when the new value differs from the stored one.
        get => _isReady;
        set => SetProperty(ref _isReady, value);
    }

    /// <summary>
    /// 销毁视图模型，取消事件订阅并清理资源
    /// </summary>
    public virtual void Destroy()
    {
        // This must mirror the constructor one for one, because a handler left subscribed keeps
        // the instance alive and keeps receiving events after teardown; overrides of Destroy
        // should call this base.
        Aggregator.GetEvent<AddEditRuleItemChangedEvent>()
                  .Unsubscribe(OnAddEditRuleItemChanged);

        Aggregator.GetEvent<SaveRuleRequestEvent>()
                  .Unsubscribe(OnSaveRuleRequest);

        Aggregator.GetEvent<SaveRuleRequestCompletedEvent>()
                  .Unsubscribe(OnSaveRuleRequestCompleted);

        Aggregator.GetEvent<DeleteRuleRequestEvent>()
                  .Unsubscribe(OnDeleteRuleRequest);

        Aggregator.GetEvent<DeleteRuleRequestCompletedEvent>()
                  .Unsubscribe(OnDeleteRuleRequestCompleted);

        Aggregator.GetEvent<AddRuleCompletedEvent>()
                  .Unsubscribe(OnAddRuleCompleted);

        Aggregator.GetEvent<RuleItemNameChangedEvent>()
                  .Unsubscribe(OnRuleItemNameChanged);

        Aggregator.GetEvent<ForceCanSaveEvent>()
                  .Unsubscribe(OnForceCanSave);
    }

    /// <summary>
    /// Determines whether this instance is navigation target.
    /// </summary>
    /// <param name="navigationContext">The navigation context.</param>
    public virtual bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning true lets Prism reuse an existing instance of this view for any navigation
        // request instead of creating a new one; derived classes can narrow this by inspecting the
        // context.
        return true;
    }

    /// <summary>
    /// This is an empty hook for derived classes; it runs when navigation leaves this view.
    /// </summary>
    public virtual void OnNavigatedFrom(NavigationContext navigationContext) { }

    /// <summary>
    /// This is an empty hook; derived classes such as the add/edit base override it to read
    /// navigation parameters.
    /// </summary>
    public virtual void OnNavigatedTo(NavigationContext navigationContext) { }

    /// <summary>
    /// 获取一个值，该值指示当导航期间此页面应否保留在内存中
    /// </summary>
    public virtual bool KeepAlive => true;

    /// <summary>
    /// 引发命令的 CanExecuteChanged 事件，用于通知命令状态发生变化
    /// </summary>
    protected virtual void RaiseCanExecuteChanged() { }

    /// <summary>
    /// 处理添加或编辑规则项变更请求的事件
    /// </summary>
    /// <param name="ruleItem">要添加或编辑的规则项</param>
    protected virtual void OnAddEditRuleItemChanged(IRuleItem? ruleItem) { }

    /// <summary>
    /// 处理保存规则请求的事件
    /// </summary>
    /// <param name="ruleItem">要保存的规则项</param>
    protected virtual void OnSaveRuleRequest(IRuleItem? ruleItem) { }

    /// <summary>
    /// 处理保存规则请求完成的事件
    /// </summary>
    /// <param name="completedArgs">操作完成的参数</param>
    protected virtual void OnSaveRuleRequestCompleted(ActionCompletedArgs completedArgs) { }

    /// <summary>
    /// 处理删除规则请求的事件
    /// </summary>
    /// <param name="ruleItem">要删除的规则项</param>
    protected virtual void OnDeleteRuleRequest(IRuleItem? ruleItem) { }

    /// <summary>
    /// 处理删除规则请求完成的事件
    /// </summary>
    /// <param name="completedArgs">操作完成的参数</param>
    protected virtual void OnDeleteRuleRequestCompleted(ActionCompletedArgs completedArgs) { }

    /// <summary>
    /// 处理添加规则完成的事件
    /// </summary>
    /// <param name="completedArgs">操作完成的参数</param>
    protected virtual void OnAddRuleCompleted(ActionCompletedArgs completedArgs) { }

    /// <summary>
    /// 处理规则项名称变更的事件
    /// </summary>
    /// <param name="newName">新的规则项名称</param>
    protected virtual void OnRuleItemNameChanged(string? newName) { }

    /// <summary>
    /// 处理强制保存状态变更的事件
    /// </summary>
    /// <param name="canSave">是否强制可保存的标志</param>
    protected virtual void OnForceCanSave(bool? canSave) { }
}
