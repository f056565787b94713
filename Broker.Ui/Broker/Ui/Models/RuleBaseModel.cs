/*
 * Base for the rule models. It holds a name and an enabled flag, both raising change notifications
 * through Prism, plus a copy through ICloneable.
 */
#region Using Directives

using System;

using Prism.Mvvm;

#endregion

namespace Broker.Ui.Models;

#region Classes

internal class RuleBaseModel(): BindableBase, ICloneable
{
    #region Fields

    private bool _isEnabled;
    private string? _name;

    #endregion

    #region Properties

    public string? Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns a plain RuleBaseModel, not the caller's runtime type. Each derived model shown
    /// therefore overrides Clone to keep its own type and fields.
    /// </summary>
    public virtual object Clone()
    {
        return new RuleBaseModel
        {
            Name = Name, IsEnabled = IsEnabled
        };
    }

    #endregion
}

#endregion
