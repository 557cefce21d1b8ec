/*
 * Wraps a DatePicker that shows only the month name and four-digit year. Pages bind to this view's
 * own bindable properties. The constructor binds the inner picker's date, limits and text colour
 * back to them, with this view as the source. Values set from outside therefore reach the picker,
 * and the user's pick comes back out through Date.
 */
using System;
using Xamarin.Forms;

namespace SelviRo.Core.Views
{
    /// <summary>
    /// Picks a month: a date picker shown as "MMMM yyyy" whose Date is bound two ways.
    /// </summary>
    public class MonthYearPickerView : ContentView
    {
        /// <summary>
        /// DateTime.Today is read once, when the static field is created, so the default is the day
        /// the type was first initialised. The TwoWay default lets page bindings on Date receive
        /// the pick without naming a mode.
        /// </summary>
        public static readonly BindableProperty DateProperty = BindableProperty.Create(
            nameof(Date), typeof(DateTime), typeof(MonthYearPickerView), DateTime.Today, BindingMode.TwoWay);

        /// <summary>
        /// This is a one-way limit that flows from this view into the picker's MinimumDate.
        /// </summary>
        public static readonly BindableProperty MinDateProperty = BindableProperty.Create(
            nameof(MinDate), typeof(DateTime), typeof(MonthYearPickerView), new DateTime(1900, 1, 1));

        /// <summary>
        /// This is a one-way limit that flows from this view into the picker's MaximumDate.
        /// </summary>
        public static readonly BindableProperty MaxDateProperty = BindableProperty.Create(
            nameof(MaxDate), typeof(DateTime), typeof(MonthYearPickerView), new DateTime(2100, 12, 31));

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
            nameof(TextColor), typeof(Color), typeof(MonthYearPickerView), Color.Default);

        public MonthYearPickerView()
        {
            // The format changes only the shown text; Date still carries a day.
            var picker = new DatePicker { Format = "MMMM yyyy" };
            // Only Date goes both ways, because it is the one value the picker changes. The picker
            // writes back here, and DateProperty's TwoWay default passes the value on to the page.
            picker.SetBinding(DatePicker.DateProperty, new Binding(nameof(Date), BindingMode.TwoWay, source: this));
            picker.SetBinding(DatePicker.MinimumDateProperty, new Binding(nameof(MinDate), source: this));
            picker.SetBinding(DatePicker.MaximumDateProperty, new Binding(nameof(MaxDate), source: this));
            picker.SetBinding(DatePicker.TextColorProperty, new Binding(nameof(TextColor), source: this));
            Content = picker;
        }

        public DateTime Date
        {
            get => (DateTime)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        public DateTime MinDate
        {
            get => (DateTime)GetValue(MinDateProperty);
            set => SetValue(MinDateProperty, value);
        }

        public DateTime MaxDate
        {
            get => (DateTime)GetValue(MaxDateProperty);
            set => SetValue(MaxDateProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }
    }
}
