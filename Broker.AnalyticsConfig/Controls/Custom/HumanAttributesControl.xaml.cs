/*
 * Shows the person-attribute filters only while a person is selected, and tells bindings when the
 * match-logic options should appear. IsPersonSelected sets the visibility of this control and of
 * its host StackPanel. HumanAttributes, or a checkbox toggle sent through CheckChangedCmd, raises
 * a change notice for ShowMatchLogic so bindings re-read it. Visibility is first applied on
 * Loaded, once Parent is available to find the host panel.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Broker.AnalyticsConfig.Behaviors;
using Broker.AnalyticsConfig.Extensions;
using Broker.Common.Extensions;
using Prism.Commands;
using StringExtensions = Broker.Common.Extensions.StringExtensions;

namespace Broker.AnalyticsConfig.Controls.Custom;

internal partial class HumanAttributesControl : UserControl, INotifyPropertyChanged
{
    public DelegateCommand CheckChangedCmd { get; }
    /// <summary>
    /// Counts the enabled filters among bag, hard hat and vest, treating a null root or a null
    /// HumanAttributes as disabled; MatchLogic itself is not counted. For example, hard hat and
    /// vest enabled gives 2 &gt; 1, so true.
    /// </summary>
    public bool ShowMatchLogic =>
        Enumerable.Count<AttributeRoot>((AttributeRoot?[])
        [
            HumanAttributes?.HasBag,
            HumanAttributes?.HardHat,
            HumanAttributes?.SafetyVest
        ], x => x?.IsEnabled ?? false) > 1;

    public event PropertyChangedEventHandler? PropertyChanged;

    public HumanAttributesControl()
    {
        InitializeComponent();

        Resources.SetTheme();

        // AttributeRoot raises no change notifications, so a checkbox toggle must run this command
        // for the view to re-evaluate ShowMatchLogic.
        CheckChangedCmd = new DelegateCommand(OnCheckChanged);

        Loaded += OnLoaded;
    }

    public static readonly DependencyProperty IsPersonSelectedProperty = DependencyProperty.Register(
        nameof(IsPersonSelected),
        typeof(bool),
        typeof(HumanAttributesControl),
        new FrameworkPropertyMetadata(
            false,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            IsPersonSelectedChanged));

    public bool IsPersonSelected
    {
        get => (bool)GetValue(IsPersonSelectedProperty);
        set => SetValue(IsPersonSelectedProperty, value);
    }

    public static readonly DependencyProperty HumanAttributesProperty = DependencyProperty.Register(
        nameof(HumanAttributes),
        typeof(AllHumanAttributes),
        typeof(HumanAttributesControl),
        new FrameworkPropertyMetadata(
            null,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            HumanAttributesChanged));

    public AllHumanAttributes HumanAttributes
    {
        get => (AllHumanAttributes)GetValue(HumanAttributesProperty);
        set => SetValue(HumanAttributesProperty, value);
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Unsubscribes so the first pass runs once; later changes arrive through
        // IsPersonSelectedChanged.
        Loaded -= OnLoaded;

        HandleVisibility();
    }

    private void OnCheckChanged()
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ShowMatchLogic)));
    }

    private void HandleVisibility()
    {
        // Only a StackPanel parent with a valid rule parameter name counts as the host; otherwise
        // only this control is toggled.
        FrameworkElement? element = Parent is StackPanel panel && StringExtensions.IsValid(UxProperties.GetRuleParamName(panel)) ? panel : null;

        if (ObjectExtensions.IsValid(element))
        {
            // Tag records the panel's visibility when it is first seen, and only a panel that
            // started visible is toggled, so one that started hidden stays hidden. A non-bool Tag
            // set elsewhere blocks toggling.
            element.Tag ??= element.Visibility == Visibility.Visible;

            if (element.Tag is bool b and true)
            {
                element.Visibility = IsPersonSelected ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        Visibility = IsPersonSelected ? Visibility.Visible : Visibility.Collapsed;
    }

    private static void IsPersonSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not HumanAttributesControl control)
        {
            return;
        }

        control.HandleVisibility();
    }

    private static void HumanAttributesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not HumanAttributesControl control)
        {
            return;
        }

        // A new HumanAttributes object may enable a different set of filters.
        control.PropertyChanged?.Invoke(control, new PropertyChangedEventArgs(nameof(ShowMatchLogic)));
    }

    public record AllHumanAttributes(
        AttributeRoot MatchLogic,
        AttributeRoot HardHat,
        AttributeRoot SafetyVest,
        AttributeRoot HasBag);

    public record AttributeItem(string Value, string FriendlyValue, bool Include);

    public record AttributeRoot(
        bool IsEnabled,
        AttributeItem SelectedItem,
        IReadOnlyList<AttributeItem> Items)
    {
        /// <summary>
        /// Positional record properties are init-only, so these are redeclared with setters to let
        /// two-way bindings write back.
        /// </summary>
        public bool IsEnabled { get; set; } = IsEnabled;

        public AttributeItem SelectedItem { get; set; } = SelectedItem;
    }
}
