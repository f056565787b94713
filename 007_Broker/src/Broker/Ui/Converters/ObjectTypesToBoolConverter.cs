namespace Broker.Ui.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Extensions;
    using Rules.Types.Primitives;

    internal class ObjectTypesToBoolConverter : IValueConverter
    {
        #region Member Variables

        private ObjectTypes _classType;

        #endregion

        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object eval = false;

            if (value is ObjectTypes types && types != ObjectTypes.None &&
                parameter is string paramStr && paramStr.IsValid())
            {
                _classType = types;

                bool person = _classType.HasFlag(ObjectTypes.Person) && paramStr == "Person";
                bool vehicle = _classType.HasFlag(ObjectTypes.Vehicle) && paramStr == "Vehicle";

                eval = person || vehicle;
            }

            return eval;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ObjectTypes eval = _classType;
            if (value is bool b && parameter is string paramStr && paramStr.IsValid())
            {
                if (paramStr == "Person")
                {
                    eval = b ? eval | ObjectTypes.Person : eval & ~ObjectTypes.Person;
                }
                if (paramStr == "Vehicle")
                {
                    eval = b ? eval | ObjectTypes.Vehicle : eval & ~ObjectTypes.Vehicle;
                }

                _classType = eval;
            }

            return eval;
        }
    }
}
