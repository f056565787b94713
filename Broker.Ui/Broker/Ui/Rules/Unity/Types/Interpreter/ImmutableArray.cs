/*
 * A read-only list fixed at construction; the property interpreters hand zone lists out through it.
 */
using System.Collections.ObjectModel;

namespace Broker.Ui.Rules.Unity.Types.Interpreter
{
    internal class ImmutableArray<T> : ReadOnlyCollection<T>
    {
        public ImmutableArray(IEnumerable<T> items) : base(items.ToList())
        {
        }
    }
}
