/*
 * Code-behind for the Welneria rule editor, built like the Unity one: the constructor merges the
 * Welneria rule-control templates, Loaded subscribes to AddEditRuleItemChangedEvent on the UI
 * thread, Unloaded unsubscribes, and each event refreshes the welneriaRules template.
 */
using System.Windows;
using System.Windows.Controls;

using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Rules;
using Broker.Common.Extensions;

using Prism.Events;

namespace Broker.AnalyticsConfig.Views;

/// <summary>
/// Interaction logic for AddEditWelneriaView.xaml
/// </summary>
public partial class AddEditWelneriaView : UserControl
{
    private readonly IEventAggregator _aggregator;
    public AddEditWelneriaView(IEventAggregator aggregator)
    {
        _aggregator = aggregator;
        InitializeComponent();
        Resources.SetTheme();
        Resources.MergedDictionaries.AddRange([new ResourceDictionary() { Source = new System.Uri("pack://application:,,,/Broker.AnalyticsConfig;component/Controls/Rules/Welneria/WelneriaRuleControls.xaml") }]);
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        Loaded -= OnLoaded;
        // Subscribed with keepSubscriberReferenceAlive set to true; without the matching
        // Unsubscribe the aggregator would keep holding this view after it leaves the tree.
        _ = _aggregator.GetEvent<AddEditRuleItemChangedEvent>().Subscribe(OnAddEditRuleItemChanged, ThreadOption.UIThread, true);
    }
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        Unloaded -= OnUnloaded;
        _aggregator.GetEvent<AddEditRuleItemChangedEvent>().Unsubscribe(OnAddEditRuleItemChanged);
    }
    private void OnAddEditRuleItemChanged(IRuleItem item)
    {
        DataTemplateSelector selector = welneriaRules.ContentTemplateSelector;
        // Null, then the old selector: two real property changes, so the template is chosen again
        // for the new rule item.
        welneriaRules.ContentTemplateSelector = null;
        welneriaRules.ContentTemplateSelector = selector;
    }
}
