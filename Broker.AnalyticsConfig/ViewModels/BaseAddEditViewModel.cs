using System;
using System.Collections.Generic;
using System.Xml;

using Broker.Common.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Extensions;

using Prism.Commands;
using Prism.Regions;

namespace Broker.AnalyticsConfig.ViewModels;

/// <summary>
/// Base of the Prism view models that add and edit rules: the new-rule options, the edit mode
/// and the lookup of a rule type by its friendly name.
/// </summary>
internal abstract class BaseAddEditViewModel : BaseViewModel
{
    private bool _isEditMode;
    protected string? _recentName;

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseAddEditViewModel" /> class, with its commands
    /// and the list of new-rule options.
    /// </summary>
    public BaseAddEditViewModel()
    {
        RuleCheckedCmd = new DelegateCommand<NewRuleOption?>(OnRuleChecked);
        RuleNameChangedCmd = new DelegateCommand<string?>(OnRuleNameChanged);
        NewRuleItems = [];
    }

    #region Properties & Commands

    /// <summary>
    /// Runs when a new-rule option is checked.
    /// </summary>
    public DelegateCommand<NewRuleOption?> RuleCheckedCmd { get; }

    /// <summary>
    /// Runs when the rule's name changes.
    /// </summary>
    public DelegateCommand<string?> RuleNameChangedCmd { get; }

    /// <summary>
    /// The rule types the user can choose for a new rule.
    /// </summary>
    public List<NewRuleOption?> NewRuleItems { get; }

    /// <summary>
    /// The model of the Ixsario overlay control that draws the rule's shapes.
    /// </summary>
    public IIxsarioControlModel? IxsarioControlModel => _ixsarioControl?.ControlModel;

    /// <summary>
    /// Gets a value indicating whether the page stays in memory when navigated away from.
    /// </summary>
    public override bool KeepAlive => false;

    /// <summary>
    /// Gets or sets a value indicating whether an existing rule is edited (rather than a new one added).
    /// </summary>
    public bool IsEditMode
    {
        get => _isEditMode;
        set => SetProperty(ref _isEditMode, value);
    }

    #endregion

    #region Protected methods

    protected virtual void OnRuleChecked(NewRuleOption? newRuleOption) { }

    #endregion

    #region Public methods

    /// <summary>
    /// Sets the edit mode from the navigation parameters when the view is navigated to.
    /// </summary>
    /// <param name="navigationContext">The navigation context.</param>
    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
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
    /// Destroys the view model and resets the edit mode.
    /// </summary>
    public override void Destroy()
    {
        IsEditMode = false;
        _recentName = null;
        base.Destroy();
    }

    /// <summary>
    /// Publishes the new rule name to the other components.
    /// </summary>
    /// <param name="newName">The new rule name.</param>
    private void OnRuleNameChanged(string? newName)
    {
        Aggregator.GetEvent<Events.RuleItemNameChangedEvent>().Publish(newName);
    }

    /// <summary>
    /// Keeps a valid new rule item name as the most recent name.
    /// </summary>
    /// <param name="newName">The new rule name.</param>
    protected override void OnRuleItemNameChanged(string? newName)
    {
        base.OnRuleItemNameChanged(newName);
        if (newName.IsValid())
            _recentName = newName;
    }

    /// <summary>
    /// Gets the rule item type for a friendly name.
    /// </summary>
    /// <param name="friendlyName">The rule's friendly name.</param>
    /// <returns>The rule item type, or null when none is found.</returns>
    protected virtual Type? GetRuleItemTypeFromFriendlyName(string friendlyName)
    {
        return null;
    }

    #endregion

    #region Nested types

    public record NewRuleOption(string FriendlyName, XmlQualifiedName XmlName);

    #endregion
}
