/*
 * Serves as the shared base for view models that add or edit a rule. It builds the rule-option and
 * rule-name commands, reads the edit-mode flag from the navigation parameters, and keeps the last
 * valid rule name. A name typed in the view is sent out through RuleNameChangedCmd as a
 * RuleItemNameChangedEvent on the aggregator. OnRuleItemNameChanged, which overrides the base
 * handler for that name change, stores valid names in _recentName. Derived classes supply
 * OnRuleChecked and GetRuleItemTypeFromFriendlyName, and Destroy clears the edit flag and the
 * stored name before the base teardown runs.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Broker.Common.Extensions;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;

using Prism.Commands;
using Prism.Regions;

namespace Broker.Ui.ViewModels;

/// <summary>
/// 基于 Prism 框架的添加编辑视图模型基类，提供规则的添加和编辑功能支持
/// 包含规则选项管理、编辑模式控制和不同类型规则的转换逻辑
/// </summary>
internal abstract class BaseAddEditViewModel : BaseViewModel
{
    private bool _isEditMode;
    /// <summary>
    /// Holds the last name that passed IsValid in OnRuleItemNameChanged. It is null until then and
    /// again after Destroy, and it is protected so derived classes can read it.
    /// </summary>
    protected string? _recentName;

    /// <summary>
    /// 初始化 <see cref="BaseAddEditViewModel" /> 类的新实例
    /// 负责初始化命令和属性对象
    /// </summary>
    public BaseAddEditViewModel()
    {
        RuleCheckedCmd = new DelegateCommand<NewRuleOption?>(OnRuleChecked);
        RuleNameChangedCmd = new DelegateCommand<string?>(OnRuleNameChanged);
        // The list starts empty and nothing in this class fills it, so derived classes must add
        // the options they offer.
        NewRuleItems = [];
    }

    #region Properties & Commands

    /// <summary>
    /// 规则选中命令，当规则选项被选中时执行相应逻辑
    /// </summary>
    public DelegateCommand<NewRuleOption?> RuleCheckedCmd { get; }

    /// <summary>
    /// 规则名称变更命令，当规则名称发生变化时触发相关处理
    /// </summary>
    public DelegateCommand<string?> RuleNameChangedCmd { get; }

    /// <summary>
    /// 新规则选项列表，存储可供用户选择的规则类型
    /// </summary>
    public List<NewRuleOption?> NewRuleItems { get; }

    /// <summary>
    /// Ixsario控件模型，提供与视频分析规则配置相关的数据和操作
    /// </summary>
    public IIxsarioControlModel? IxsarioControlModel => _ixsarioControl?.ControlModel;

    /// <summary>
    /// 获取一个值，该值指示当导航期间此页面应否保留在内存中
    /// </summary>
    public override bool KeepAlive => false;

    /// <summary>
    /// 获取或设置一个值，该值指示视图模型当前是否处于编辑模式（相对于新增模式）
    /// </summary>
    public bool IsEditMode
    {
        get => _isEditMode;
        set => SetProperty(ref _isEditMode, value);
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// RuleCheckedCmd sends every execution here; the base does nothing, and overrides must handle
    /// a null option.
    /// </summary>
    protected virtual void OnRuleChecked(NewRuleOption? newRuleOption) { }

    #endregion

    #region Public methods

    /// <summary>
    /// 处理导航到当前视图时的操作，设置编辑模式
    /// </summary>
    /// <param name="navigationContext">导航上下文</param>
    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        // The Boolean result of the lookup is ignored, and comparing with true on the next line
        // maps a null flag to add mode.
        _navParams.TryGetObjectValue("IsEditModeNp", out bool? isEditMode);
        IsEditMode = isEditMode == true;
    }

    protected override void RaiseCanExecuteChanged()
    {
        base.RaiseCanExecuteChanged();
        RuleNameChangedCmd.RaiseCanExecuteChanged();
        RuleCheckedCmd.RaiseCanExecuteChanged();
    }

    #endregion

    #region Override methods

    /// <summary>
    /// 销毁视图模型，重置编辑模式
    /// </summary>
    public override void Destroy()
    {
        // Because KeepAlive is false, the view is not kept alive across navigation, and this reset
        // leaves no stale edit state behind.
        IsEditMode = false;
        _recentName = null;
        base.Destroy();
    }

    /// <summary>
    /// 规则名称变化时的处理逻辑，发布事件通知其他组件
    /// </summary>
    /// <param name="newName">新的规则名称</param>
    private void OnRuleNameChanged(string? newName)
    {
        // The name is published unchanged, including null or empty values, and only the receiving
        // handlers filter it.
        Aggregator.GetEvent<Events.RuleItemNameChangedEvent>().Publish(newName);
    }

    /// <summary>
    /// 规则项名称变更时的处理逻辑，更新最近使用的名称
    /// </summary>
    /// <param name="newName">新的规则名称</param>
    protected override void OnRuleItemNameChanged(string? newName)
    {
        base.OnRuleItemNameChanged(newName);
        // An invalid entry does not overwrite the stored name, so the last valid name survives
        // until Destroy.
        if (newName.IsValid())
            _recentName = newName;
    }

    /// <summary>
    /// 根据友好名称获取对应的规则项类型
    /// </summary>
    /// <param name="friendlyName">规则的友好名称</param>
    /// <returns>规则项类型，未找到时返回null</returns>
    protected virtual Type? GetRuleItemTypeFromFriendlyName(string friendlyName)
    {
        // Null means no matching type; derived classes override this to map the friendly name of a
        // NewRuleOption to a rule type.
        return null;
    }

    #endregion

    #region Nested types

    /// <summary>
    /// Pairs the display name shown to the user with the XML qualified name of a rule type; as a
    /// record, two options are equal when both values match.
    /// </summary>
    public record NewRuleOption(string FriendlyName, XmlQualifiedName XmlName);

    #endregion
}
