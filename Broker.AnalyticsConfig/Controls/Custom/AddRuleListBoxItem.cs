/*
 * Makes a rule list entry select itself when its templated radio button is pressed, instead of
 * letting the radio button handle the press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Broker.AnalyticsConfig.Extensions;

namespace Broker.AnalyticsConfig.Controls.Custom
{
    [TemplatePart(Name = "PART_radioButton", Type = typeof(RadioButton))]
    class AddRuleListBoxItem : ListBoxItem
    {
        static AddRuleListBoxItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AddRuleListBoxItem), new FrameworkPropertyMetadata(typeof(AddRuleListBoxItem)));
        }

        public AddRuleListBoxItem()
        {
            Resources.SetTheme();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a RadioButton named PART_radioButton. Both handlers are
            // removed again when that button unloads.
            var radioButton = GetTemplateChild("PART_radioButton") as RadioButton;
            radioButton.Unloaded += OnUnloaded;
            radioButton.PreviewMouseDown += OnPreviewMouseDown;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            (sender as RadioButton).Unloaded -= OnUnloaded;
            (sender as RadioButton).PreviewMouseDown -= OnPreviewMouseDown;
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the tunnelling PreviewMouseDown as handled keeps the radio button from
            // processing the press, so selection goes through IsSelected instead.
            e.Handled = true;
            IsSelected = true;
        }
    }
}
