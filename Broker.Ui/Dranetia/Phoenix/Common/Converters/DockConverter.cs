using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Dranetia.Phoenix.Common.Converters
{
    /// <summary>
    /// Converts from <see cref="Dock"/> to some other type.
    /// </summary>
    /// <typeparam name="T">Type for the conversion</typeparam>
    public abstract class DockConverter<T> : IValueConverter
    {
        /// <summary>
        /// Value stored when in the left state.
        /// </summary>
        public T LeftValue { get; set; }

        /// <summary>
        /// Value stored when in the top state.
        /// </summary>
        public T TopValue { get; set; }

        /// <summary>
        /// Value stored when in the right state.
        /// </summary>
        public T RightValue { get; set; }

        /// <summary>
        /// Value stored when in the bottom state.
        /// </summary>
        public T BottomValue { get; set; }

        /// <summary>
        /// Value stored when in the fill state.
        /// </summary>
        public T FillValue { get; set; }

        /// <inheritdoc/>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Dock dock)
            {
                switch (dock)
                {
                    case Dock.Left:
                        return LeftValue;
                    case Dock.Top:
                        return TopValue;
                    case Dock.Right:
                        return RightValue;
                    case Dock.Bottom:
                        return BottomValue;
                    default:
                        return FillValue;
                }
            }

            return null;
        }

        /// <inheritdoc/>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
