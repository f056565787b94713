using Broker.Common.Services.Utilities;

namespace Broker.Ui.Types
{
    /// <summary>
    /// Container for a generic item to allow restoration.
    /// This is not safe for multi-threaded usage.
    /// </summary>
    /// <typeparam name="T">Type of item contained in this container.</typeparam>
    internal class Mutable<T>
    {
        private T _item;
        private T _oldItem;

        public Mutable()
        { }

        public Mutable(T item)
        {
            Item = item;
        }

        #region Properties

        public T Item
        {
            get => _item;
            set
            {
                _oldItem ??= DeepCopy(value);
                _item = value;
            }
        }

        #endregion Properties

        /// <summary>
        /// Revert to the last saved item using an internal deep copy method.
        /// </summary>
        public void Revert()
        {
            if (_oldItem is not null)
            {
                Item = DeepCopy(_oldItem);
            }
        }

        public void Save()
        {
            if (_item is not null)
            {
                _oldItem = DeepCopy(_item);
            }
        }

        // This is a cheap way to get a deep copy all in 2 lines
        private T DeepCopy(T source)
        {
            if (source is null)
            {
                return default;
            }

            var serviceFactory = Utilities.Resolve<IUtilitiesService>();
            var rawCopy = serviceFactory.ToJson<T>(source);
            return serviceFactory.FromJson<T>(rawCopy);
        }
    }
}
