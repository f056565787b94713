/*
 * An observable collection of rule items, registered with WPF so bindings take Lock before
 * reading, letting writers on other threads lock the same object.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using Broker.AnalyticsConfig.Rules;

namespace Broker.AnalyticsConfig.Collections
{
    internal class RuleItemCollection : ObservableCollection<IRuleItem>
    {
        public RuleItemCollection()
        {
            Lock = new object();
            BindingOperations.EnableCollectionSynchronization(this, Lock);
        }

        public object Lock { get; }
    }
}
