namespace Broker.Common.Types
{
    /// <summary>
    /// An action that may change the item in place, e.g. an element of an array.
    /// </summary>
    public delegate void RefAction<T>(ref T item);
}
