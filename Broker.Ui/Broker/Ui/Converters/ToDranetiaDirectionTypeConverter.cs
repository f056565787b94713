/*
 * Maps a WelneriaDirectionTypes value to and from the matching ComboBoxItem of a combo box whose
 * items have the strings UniDirectional, BiDirectional and OmniDirectional as content. Convert
 * takes the combo box and the direction as two bound values and returns the item to select.
 * ConvertBack reads the chosen item's text and returns the direction in the second slot.
 */
namespace Broker.Ui.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using Extensions;
    using static Rules.Types.Primitives;

    internal class ToDranetiaDirectionTypeConverter : IMultiValueConverter
    {
                public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            object eval = Binding.DoNothing;

            // Any other input shape, or a direction outside the three cases, leaves the result as
            // Binding.DoNothing, so the target keeps its current value.
            if (values.Length == 2 &&
                values[0] is ComboBox items &&
                values[1] is WelneriaDirectionTypes dir )
            {
                switch (dir)
                {
                    case WelneriaDirectionTypes.Unidirectional:
                        // Matching here ignores case. Every item must be a ComboBoxItem and one
                        // must carry the text, or Cast or First throws InvalidOperationException.
                        eval = items.Items.Cast<ComboBoxItem>().
                            First(x => x.Content is string str && str.InsensitiveEquals("UniDirectional"));
                        break;
                    case WelneriaDirectionTypes.Bidirectional:
                        eval = items.Items.Cast<ComboBoxItem>().
                            First(x => x.Content is string str && str.InsensitiveEquals("BiDirectional"));
                        break;
                    case WelneriaDirectionTypes.Omnidirectional:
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
                // Unlike Convert, these comparisons are case-sensitive, so content such as
                // "unidirectional" matches no branch and DoNothing goes into the second slot.
                if (str == "UniDirectional")
                {
                    eval = WelneriaDirectionTypes.Unidirectional;
                }
                else if (str == "BiDirectional")
                {
                    eval = WelneriaDirectionTypes.Bidirectional;
                }
                else if (str == "OmniDirectional")
                {
                    eval = WelneriaDirectionTypes.Omnidirectional;
                }
            }

            // Slot order follows Convert's inputs: index 0, the combo box, gets null, and index 1,
            // the direction, gets eval.
            return new object[]{null, eval};
        }
    }
}
