namespace Broker.Ui.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Extensions;

    internal class IsDefaultConverter : IValueConverter
    {
        #region Property

        /// <summary>
        /// Gets and sets whether we should invert the result.
        /// </summary>
        public bool Invert { get; set; }

        #endregion

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Treat a result of valid as negative, default as positive.
            bool eval = value.IsValid() == false;
            if (value is string str)
            {
                eval = str.IsValid() == false;
            }

            // Invert accordingly.
            eval = Invert ? !eval : eval;
            return eval;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
