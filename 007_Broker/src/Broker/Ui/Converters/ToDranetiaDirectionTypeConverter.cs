namespace Broker.Ui.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using Extensions;
    using Rules.Types.Primitives;

    internal class ToDranetiaDirectionTypeConverter : IMultiValueConverter
    {
                public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object eval = Binding.DoNothing;

            if (values.Length == 2 &&
                values[0] is ComboBox items &&
                values[1] is DranetiaDirectionTypes dir )
            {
                switch (dir)
                {
                    case DranetiaDirectionTypes.Unidirectional:
                        eval = items.Items.Cast<ComboBoxItem>().
                            First(x => x.Content is string str && str.InsensitiveEquals("UniDirectional"));
                        break;
                    case DranetiaDirectionTypes.Bidirectional:
                        eval = items.Items.Cast<ComboBoxItem>().
                            First(x => x.Content is string str && str.InsensitiveEquals("BiDirectional"));
                        break;
                    case DranetiaDirectionTypes.Omnidirectional:
                        eval = items.Items.Cast<ComboBoxItem>().
                            First(x => x.Content is string str && str.InsensitiveEquals("OmniDirectional"));
                        break;
                }
            }
            
            return eval;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            object eval = Binding.DoNothing;

            if (value is ComboBoxItem item && item.Content is string str && str.IsValid())
            {
                if (str == "UniDirectional")
                {
                    eval = DranetiaDirectionTypes.Unidirectional;
                }
                else if (str == "BiDirectional")
                {
                    eval = DranetiaDirectionTypes.Bidirectional;
                }
                else if (str == "OmniDirectional")
                {
                    eval = DranetiaDirectionTypes.Omnidirectional;
                }
            }

            return new object[]{null, eval};
        }
    }
}
