/*
 * Shared base for the rule-editing view models. It holds the navigation parameters, the ONVIF
 * service, firmware, supported rules, the analysis control and its placeholder, and the selected
 * rule, preset and model. OnNavigatedTo fills this state from parameters stored under fixed "Np"
 * keys. It assigns the rule and preset through their setters so their change hooks run. Selecting
 * a rule loads that rule's model asynchronously. Add and delete completions keep RuleItems in
 * step, and Destroy clears the state only after a delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Markup;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Collections;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Types.Presets;

using Prism.Commands;
using Prism.Regions;

namespace Broker.Ui.ViewModels;

/// <summary>
/// Prism 框架的基础视图模型类，提供ONVIF摄像头规则管理的基础功能
/// 扩展了 <see cref="BasicViewModel" /> 以支持摄像头配置和规则管理特定功能
/// </summary>
internal abstract class BaseViewModel : BasicViewModel
{
    protected IFirmware? _firmware;
    /// <summary>
    /// Working copy of the navigation parameters. OnNavigatedTo loads the incoming parameters into
    /// it, and subclasses add their own keys to it before navigating onward.
    /// </summary>
    protected Dictionary<string, object?> _navParams;
    protected IOnvifService? _onvif;
    private OnvifEndpointInfo _onvifEndpoint;
    protected IIxsarioControl? _ixsarioControl;
    protected IAddChild? _ixsarioPlaceholder;
    private IxsarioModel? _selectedModel;
    private IPresetItem? _selectedPreset;
    private IRuleItem? _selectedRuleItem;
    protected IReadOnlyList<RuleInfo>? _supportedRules;

    /// <summary>
    /// 初始化 <see cref="BaseViewModel" /> 类的新实例
    /// 设置导航参数、规则项集合和相关命令
    /// </summary>
    public BaseViewModel()
    {
        _navParams = new Dictionary<string, object?>();
        // Created once and never replaced, so bindings and collection views built over it keep
        // seeing later adds and removes.
        RuleItems = new RuleItemCollection();

        IxsarioPlaceholderLoadedCmd = new DelegateCommand<IAddChild?>(OnIxsarioPlaceholderLoaded);
        IxsarioLoadedCmd = new DelegateCommand<IIxsarioControl?>(OnIxsarioLoaded);
    }

    #region Properties & Commands

    /// <summary>
    /// Ixsario占位符加载完成命令，用于处理视频分析工具加载后的初始化
    /// </summary>
    public DelegateCommand<IAddChild?> IxsarioPlaceholderLoadedCmd { get; }
    
    /// <summary>
    /// Ixsario控件加载命令，用于处理Ixsario分析控件加载后的事件
    /// </summary>
    public DelegateCommand<IIxsarioControl?> IxsarioLoadedCmd { get; }

    /// <summary>
    /// 规则项集合，存储所有可用的分析规则实例
    /// </summary>
    public RuleItemCollection RuleItems { get; }

    /// <summary>
    /// ONVIF端点信息，包含与摄像头通信的必要参数
    /// </summary>
    public OnvifEndpointInfo OnvifEndpoint
    {
        get => _onvifEndpoint;
        set => SetProperty(ref _onvifEndpoint, value);
    }

    /// <summary>
    /// 当前选中的预设配置项，用于VMD区域规则的预设配置
    /// </summary>
    public IPresetItem? SelectedPreset
    {
        get => _selectedPreset;
        // Prism's SetProperty runs the hook only when the value actually changes, so assigning the
        // same preset again does not call SelectedPresetChanged.
        set => SetProperty(ref _selectedPreset, value, SelectedPresetChanged);
    }

    /// <summary>
    /// 当前选中的模型配置信息，包含规则的配置数据
    /// </summary>
    public IxsarioModel? SelectedModel
    {
        get => _selectedModel;
        set => SetProperty(ref _selectedModel, value);
    }

    /// <summary>
    /// 当前选中的规则项，表示用户当前操作的规则实例
    /// </summary>
    public IRuleItem? SelectedRuleItem
    {
        get => _selectedRuleItem;
        // A changed rule triggers SelectedRuleChanged, which by default starts loading that rule's
        // model.
        set => SetProperty(ref _selectedRuleItem, value, SelectedRuleChanged);
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Ixsario占位符加载完成时的处理逻辑
    /// </summary>
    /// <param name="ixsarioPlaceholder">IXSARIO占位控件</param>
    protected virtual void OnIxsarioPlaceholderLoaded(IAddChild? ixsarioPlaceholder)
    {
        // Kept so a subclass can later place the analysis control inside this host.
        _ixsarioPlaceholder = ixsarioPlaceholder;
    }

    /// <summary>
    /// IXSARIO控件加载完成时的处理逻辑
    /// </summary>
    /// <param name="ixsarioControl">IXSARIO分析控件实例</param>
    protected virtual void OnIxsarioLoaded(IIxsarioControl? ixsarioControl) { }

    /// <summary>
    /// 选中预设配置项改变时的处理逻辑
    /// </summary>
    protected virtual void SelectedPresetChanged() { }

    /// <summary>
    /// 选中的规则项改变时的处理逻辑
    /// </summary>
    protected virtual void SelectedRuleChanged()
    {
        SetSelectedModelFromSelectedRule();
    }

    /// <summary>
    /// 根据选中的规则项设置模型数据
    /// 异步获取规则管理器的模型并更新选中模型属性
    /// </summary>
    protected virtual async void SetSelectedModelFromSelectedRule()
    {
        // The selection is captured before the await, so the result can be matched to the rule it
        // was loaded for.
        var ruleItem = SelectedRuleItem;
        IxsarioModel? model = ruleItem.IsValid() && ruleItem!.Manager.IsValid()
            ? await ruleItem.Manager!.GetModel(false)
            : null;
        // The result is dropped if the selection moved on during the await. For example, if rule A
        // is selected and then B before A's model arrives, A's model is discarded and B's load
        // sets the value.
        if (ReferenceEquals(ruleItem, SelectedRuleItem))
            SelectedModel = model;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// 处理导航到当前视图时的操作
    /// </summary>
    /// <param name="navigationContext">导航上下文</param>
    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        _navParams.SetNavParams(navigationContext.Parameters);

        // These fields are written directly, without change notifications, because no binding
        // reads them.
        _navParams.TryGetObjectValue("OnvifServiceNp", out _onvif);
        _navParams.TryGetObjectValue("FirmwareNp", out _firmware);
        _navParams.TryGetObjectValue("SupportedRulesNp", out _supportedRules);
        _navParams.TryGetObjectValue("IxsarioControlNp", out _ixsarioControl);

        // These values go into locals first and are then assigned through the property setters, so
        // change notifications and the rule and preset hooks run, with the rule before the preset.
        _navParams.TryGetObjectValue("OnvifEndpointNp", out OnvifEndpointInfo onvifEndpoint);
        _navParams.TryGetObjectValue("RuleItemNp", out IRuleItem? ruleItem);
        _navParams.TryGetObjectValue("RuleItemsNp", out IReadOnlyList<IRuleItem>? ruleItems);
        _navParams.TryGetObjectValue("SelectedPresetNp", out IPresetItem? selectedPreset);

        OnvifEndpoint = onvifEndpoint;
        SelectedRuleItem = ruleItem;
        SelectedPreset = selectedPreset;

        // The incoming list is copied only into an empty collection, so navigating back to the
        // same instance does not duplicate entries.
        if (!RuleItems.Any() && ruleItems.IsValid())
            RuleItems.AddRange(ruleItems!);
    }

    /// <summary>
    /// 销毁视图模型，清理资源
    /// 在延迟后清除导航参数和状态信息
    /// </summary>
    public override async void Destroy()
    {
        base.Destroy();

        // FACT: Keep heavy objects alive longer than this ViewModel...
        await Task.Delay(TimeSpan.FromSeconds(5));

        // The caller gets control back at the await above, so this cleanup runs about five seconds
        // after Destroy returns.
        RuleItems.Clear();
        _navParams.Clear();
        IsReady = false;

        // These go through the setters, so bindings are notified. Clearing the rule also runs
        // SelectedRuleChanged, and clearing the preset runs SelectedPresetChanged.
        OnvifEndpoint = default;
        SelectedRuleItem = null;
        SelectedModel = null;

        _onvif = null;
        _firmware = null;
        SelectedPreset = default;
    }

    protected override void RaiseCanExecuteChanged()
    {
        base.RaiseCanExecuteChanged();

        IxsarioPlaceholderLoadedCmd.RaiseCanExecuteChanged();
        IxsarioLoadedCmd.RaiseCanExecuteChanged();
    }

    #endregion

    #region Override methods

    /// <summary>
    /// 删除规则请求完成时的处理逻辑
    /// 当删除操作成功时，从规则项集合中移除相应的规则项
    /// </summary>
    /// <param name="completedArgs">操作完成的参数，包含结果信息</param>
    protected override void OnDeleteRuleRequestCompleted(Events.ActionCompletedArgs completedArgs)
    {
        base.OnDeleteRuleRequestCompleted(completedArgs);

        // Only a successful operation changes the collection. A failed delete leaves the rule
        // listed.
        if (completedArgs.Success)
            RuleItems.Remove(completedArgs.RuleItem);
    }

    /// <summary>
    /// 添加规则完成时的处理逻辑，将新规则项添加到规则项集合中
    /// </summary>
    /// <param name="completedArgs">操作完成的参数，包含结果信息</param>
    protected override void OnAddRuleCompleted(Events.ActionCompletedArgs completedArgs)
    {
        base.OnAddRuleCompleted(completedArgs);

        // A failed add leaves the collection unchanged.
        if (completedArgs.Success)
            RuleItems.Add(completedArgs.RuleItem);
    }

    #endregion
}
