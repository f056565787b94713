namespace Broker.Common.Types
{
    /// <summary>
    /// A value found in metadata together with the likelihood the source gave it.
    /// </summary>
    public class ConfidenceItem<T>
    {
        public ConfidenceItem(double confidence, T item)
        {
            Confidence = confidence;
            Item = item;
        }

        public double Confidence { get; }

        public T Item { get; }

        public override string ToString() => $"{Item} ({Confidence})";
    }
}
