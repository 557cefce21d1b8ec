/*
 * Xamarin.Forms binding converter that turns a work-order status string into a text color: the
 * constructor's default color when the status counts as closed, red otherwise. If the binding
 * parameter is a visual element whose binding context is the work orders view model, that view
 * model decides what counts as closed; otherwise only the literal "CLOSED" does. Converting back
 * throws.
 */
using SelviRo.WorkOrder.ViewModels;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SelviRo.WorkOrder.Converters
{
    public class StatusToColorConverter : IValueConverter
    {
        private Color _defaultColor;

        public StatusToColorConverter()
        {
            _defaultColor = Color.FromHex("#444");
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is VisualElement element
                && element.BindingContext is WorkOrdersViewModel context
                && value != null
                && value is string valueString)
            {
                return context.IsCloseStatus(valueString) ? _defaultColor : Color.Red;
            }
            else if (value != null && value is string statusString
                && statusString != null)
            {
                // The comparison ignores case, so "Closed" and "closed" both give the default
                // color.
                return statusString.ToUpperInvariant() == "CLOSED" ? _defaultColor : Color.Red;
            }

            // A null value or a value that is not a string gets the default color, never red.
            return _defaultColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
