/*
 * Accepts a name only if it is non-empty and matches, by InsensitiveEquals after trimming, no
 * other rule item's name in the view model behind the binding target. The binding-expression
 * overload captures that view model from the target's DataContext before the base call reaches the
 * two-argument Validate. When no view model is found, the value is always rejected.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.ValidationRules
{
  internal class UniqueNameValidationRule : ValidationRule
  {
    private BaseViewModel _viewModel;

    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
      // The selected item is left out of the check, so an item being edited does not clash with
      // its own current name.
      if (value is string name && name.IsValid() && _viewModel.IsValid() && !_viewModel.RuleItems.Where(x => x != _viewModel.SelectedRuleItem).Any(x => x.Name.Trim().InsensitiveEquals(name.Trim())))
      {
        return new ValidationResult(true, null);
      }

      return new ValidationResult(false, null);
    }

    public override ValidationResult Validate(object value, CultureInfo cultureInfo, BindingExpressionBase owner)
    {
      _viewModel = (owner as BindingExpression)?.Target is FrameworkElement { DataContext: BaseViewModel viewModel } ? viewModel : null;
      return base.Validate(value, cultureInfo, owner);
    }

    public override ValidationResult Validate(object value, CultureInfo cultureInfo, BindingGroup owner)
    {
      _viewModel = null; //BindingGroup doesn't have any context of the bindings being tracked by it...
      return base.Validate(value, cultureInfo, owner);
    }
  }
}
