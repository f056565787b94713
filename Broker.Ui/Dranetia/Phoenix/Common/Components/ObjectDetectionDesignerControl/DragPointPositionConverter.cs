/*
 * Places a drag point's thumb from a coordinate, the thumb's size and a stroke thickness, shifting
 * the coordinate back by half the size plus the thickness.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Dranetia.Phoenix.Common.Extensions;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl
{
    public class DragPointPositionConverter : IMultiValueConverter
    {
        /*====================================================================*/

        #region Interface Implementation
        /*--------------------------------------------------------------------*/

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int index = 0;
            // The -1 defaults passed here fail the check below.
            double value = values.ExtractValue<double>(index++, -1);
            double actualSize = values.ExtractValue<double>(index++, -1);
            double strokeThickness = values.ExtractValue<double>(index++, 0);
            if (value >= 0 && actualSize > 0)
            {
                // Example: coordinate 100, size 10 and thickness 1 give a shift of 6 and a result
                // of 94; a coordinate of 0 is accepted and gives -6.
                double shift = actualSize / 2 + strokeThickness;
                return value - shift;
            }
            return Binding.DoNothing;
        }

        /*--------------------------------------------------------------------*/

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
        /*====================================================================*/
    }
}
