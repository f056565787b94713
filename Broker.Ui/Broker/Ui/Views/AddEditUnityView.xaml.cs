/*
 * Code-behind for the Unity rule editor. It merges the Unity rule control templates into its
 * resources. While loaded, it listens on the UI thread for AddEditRuleItemChangedEvent and makes
 * unityRules choose its template again.
 */
using Broker.Common.Extensions;
using Broker.Ui.Events;
using Broker.Ui.Rules;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using Broker.Ui.Extensions;

namespace Broker.Ui.Views;

public partial class AddEditUnityView : UserControl
{
    private readonly IEventAggregator _aggregator;

    public AddEditUnityView(IEventAggregator aggregator)
    {
        _aggregator = aggregator;
        InitializeComponent();

        this.Resources.SetTheme();

        this.Resources.MergedDictionaries.AddRange([new ResourceDictionary() { Source = new Uri("pack://application:,,,/Broker.Ui;component/Controls/Rules/Unity/UnityRuleControls.xaml") }]);

        this.Loaded += OnLoaded;
        this.Unloaded += OnUnloaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Detaching first means later Loaded events cannot add a second subscription.
        this.Loaded -= OnLoaded;
        // The strong reference keeps the handler alive, so OnUnloaded must unsubscribe or the
        // aggregator keeps this view in memory.
        _aggregator.GetEvent<AddEditRuleItemChangedEvent>().Subscribe(OnAddEditRuleItemChanged,
            ThreadOption.UIThread,
            keepSubscriberReferenceAlive: true);
    }
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        this.Unloaded -= OnUnloaded;
        _aggregator.GetEvent<AddEditRuleItemChangedEvent>().Unsubscribe(OnAddEditRuleItemChanged);
    }

    private void OnAddEditRuleItemChanged(IRuleItem item)
    {
        DataTemplateSelector dataTemplateSelector = unityRules.ContentTemplateSelector;
        // Assigning the same selector again raises no property change, so clearing it first forces
        // the selector to run again for the current content.
        unityRules.ContentTemplateSelector = null;
        unityRules.ContentTemplateSelector = dataTemplateSelector;
    }

}
