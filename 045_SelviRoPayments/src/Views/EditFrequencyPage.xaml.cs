/*
 * Code-behind for the payment-frequency editing page: focusing any date picker limits it to dates
 * from tomorrow onward, and focusing the month-day label binds its text to the processing day.
 */
using SelviRo.Core.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelviRo.Payments.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditFrequencyPage : PageBase
    {
        public EditFrequencyPage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            // Removes every focus handler before the page disappears, so these controls stop
            // raising them.
            monthDayLabel.Focused -= MonthDayPicker_Focused;
            quarterPayment1.Focused -= DatePicker_Focused;
            quarterPayment2.Focused -= DatePicker_Focused;
            quarterPayment3.Focused -= DatePicker_Focused;
            quarterPayment4.Focused -= DatePicker_Focused;
            semiAnnualPayment1.Focused -= DatePicker_Focused;
            semiAnnualPayment2.Focused -= DatePicker_Focused;
            annualPayment1.Focused -= DatePicker_Focused;
            base.OnDisappearing();
        }


        private void DatePicker_Focused(object sender, FocusEventArgs e)
        {
            // Rebuilding from year, month and day drops the time, so at 15:30 on the 10th the
            // minimum becomes midnight on the 11th.
            var currentDay = DateTime.Now.AddDays(1);
            ((DatePicker)sender).MinimumDate = new DateTime(currentDay.Year, currentDay.Month, currentDay.Day);
        }
        private void MonthDayPicker_Focused(object sender, FocusEventArgs e)
        {
            // Rebinds on each focus; the format's alignment width of 0 adds no padding.
            monthDayLabel.SetBinding(Label.TextProperty, "MonthlyProcessDay", stringFormat: "Processing Day of Month {0,0}");
        }
    }
}
