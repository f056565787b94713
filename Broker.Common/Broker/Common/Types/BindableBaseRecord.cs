/*
 * Base record for bindable state: derived setters call SetProperty, which stores a changed value
 * and then raises PropertyChanged under the calling property's name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Broker.Common.Types
{
    /// <summary>
    /// BindableBase for records: raises PropertyChanged when SetProperty changes a value.
    /// </summary>
    public abstract record BindableBaseRecord : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string? propertyName = null)
        {
            // Values equal under EqualityComparer<T>.Default, such as two equal strings, leave
            // storage as it is and raise nothing.
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            // Storage is assigned before the event is raised, so handlers already read the new
            // value.
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
