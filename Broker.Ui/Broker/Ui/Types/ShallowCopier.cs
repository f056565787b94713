using Broker.Ui.Extensions;

namespace Broker.Ui.Types
{
    /// <summary>
    /// Wraps a value that could be shared between threads so callers can check it through HasValue
    /// </summary>
    internal static class ShallowCopier
    {
        public static ShallowCopy<T> Create<T>(T result) where T : class
        {
            return new ShallowCopy<T>(result);
        }

        internal class ShallowCopy<T2> where T2 : class
        {
            public T2 Value { get; }
            public bool HasValue => Value.IsValid();

            public ShallowCopy(T2 value)
            {
                Value = value;
            }
        }
    }
}
