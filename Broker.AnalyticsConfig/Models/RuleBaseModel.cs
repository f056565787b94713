/*
 * Bindable rule base with a name and an enabled flag. Its virtual Clone is meant to be overridden
 * so that copies keep the fields a subclass adds.
 */
using Prism.Mvvm;

namespace Broker.AnalyticsConfig.Models;

internal class RuleBaseModel : BindableBase, ICloneable
{
    private bool _isEnabled;
    private string? _name;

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

    /// <summary>
    /// Copies only these two fields, so a subclass without an override gets back a plain
    /// RuleBaseModel.
    /// </summary>
    public virtual object Clone()
    {
        return new RuleBaseModel
        {
            Name = Name,
            IsEnabled = IsEnabled
        };
    }
}
