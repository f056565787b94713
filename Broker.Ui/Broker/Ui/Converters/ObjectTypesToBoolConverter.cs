/*
 * Binds one ClassFilters flags value to separate boolean targets for Person and Vehicle. Convert
 * reports whether the flag named by the string parameter is set. ConvertBack sets or clears that
 * flag. The last flags seen are cached in a field, so ConvertBack changes only the named flag and
 * keeps the others.
 */
namespace Broker.Ui.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Extensions;
    using static Rules.Types.Primitives;

    internal class ObjectTypesToBoolConverter : IValueConverter
    {
        #region Member Variables

        private ClassFilters _classType;

        #endregion

        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object eval = false;

            if (value is ClassFilters types && types != ClassFilters.Unknown &&
                parameter is string paramStr && paramStr.IsValid())
            {
                // Caching happens only for a value other than Unknown with a parameter that passes
                // IsValid; otherwise the result is false and the cache stays unchanged.
                _classType = types;

                bool person = _classType.HasFlag(ClassFilters.Person) && paramStr == "Person";
                bool vehicle = _classType.HasFlag(ClassFilters.Vehicle) && paramStr == "Vehicle";

                eval = person || vehicle;
            }

            return eval;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts from the cached flags: with Person|Vehicle cached, a false value with
            // parameter Vehicle yields Person. Before any Convert, the field holds
            // default(ClassFilters).
            ClassFilters eval = _classType;
            if (value is bool b && parameter is string paramStr && paramStr.IsValid())
            {
                if (paramStr == "Person")
                {
                    eval = b ? eval | ClassFilters.Person : eval & ~ClassFilters.Person;
                }
                if (paramStr == "Vehicle")
                {
                    eval = b ? eval | ClassFilters.Vehicle : eval & ~ClassFilters.Vehicle;
                }

                _classType = eval;
            }

            return eval;
        }
    }
}
