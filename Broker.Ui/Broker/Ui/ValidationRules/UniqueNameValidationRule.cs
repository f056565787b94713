/*
 * Decides whether a rule name can be accepted: it must be a valid string that no other rule item
 * in the bound view model already uses, after trimming and ignoring case. The binding-expression
 * overload first takes the view model from the binding's data item, and the base call then reaches
 * the two-argument Validate. The binding-group overload clears that view model instead.
 */
using Broker.Common.Extensions;
using Broker.Ui.ViewModels;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace Broker.Ui.ValidationRules
{
    internal class UniqueNameValidationRule : ValidationRule
    {
        private BaseViewModel _viewModel;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var result = new ValidationResult(false, null);

            // The selected item is skipped so that an item keeps its own name without failing; for
            // example, if another item is named " Door ", then "door" fails.
            if (value is string name && name.IsValid() && _viewModel.IsValid() && !_viewModel.RuleItems
                    .Where(x => x != _viewModel.SelectedRuleItem)
                    .Any(x => x.Name.Trim().InsensitiveEquals(name.Trim())))
            {
                result = new ValidationResult(true, null);
            }

            return result;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo, BindingExpressionBase owner)
        {
            // This runs before base.Validate, which calls the two-argument overload that reads
            // _viewModel.
            _viewModel = (owner as BindingExpression)?.DataItem as BaseViewModel;
            return base.Validate(value, cultureInfo, owner);
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo, BindingGroup owner)
        {
            _viewModel = null;
            return base.Validate(value, cultureInfo, owner);
        }
    }
}
