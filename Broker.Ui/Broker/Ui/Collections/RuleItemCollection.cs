/*
 * An observable rule item collection registered for WPF collection synchronization, so writers on
 * other threads must lock its Lock object.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;

using Broker.Ui.Rules;

namespace Broker.Ui.Collections;

internal class RuleItemCollection : ObservableCollection<IRuleItem>
{
    public RuleItemCollection() : base()
    {
        Lock = new object();
        BindingOperations.EnableCollectionSynchronization(this, Lock);
    }

    public object Lock { get; }
}
