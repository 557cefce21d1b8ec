/*
 * Builds a form field from a label, a ValidatableEntryBase and an error label, stacked with no
 * spacing. Setting ValidatableObject binds the entry's text two-way to the object's Value and the
 * error label to its FirstError, and the error label shows only while that text is non-empty. Most
 * other properties pass straight through to the inner label or entry via their change callbacks.
 * The three entry-kind flags pick a keyboard and, for telephone and zip code, add a digit mask.
 */
using SelviRo.Core.Behaviors;
using SelviRo.Core.Validation;
using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// A form field: its label (marked when required), an entry bound to the ValidatableObject's
    /// Value, and the object's first error below it.
    /// </summary>
    public class ValidatableEntry : ContentView
    {
        /// <summary>
        /// Each new object replaces the entry's text and error bindings, because SetBinding on a
        /// property that already has a binding replaces it.
        /// </summary>
        public static readonly BindableProperty ValidatableObjectProperty = BindableProperty.Create(
            nameof(ValidatableObject), typeof(IValidatable), typeof(ValidatableEntry),
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable).OnValidatableObjectChanged((IValidatable)newValue));

        /// <summary>
        /// Label, ShowLabelAsRequired and IsRequired all rebuild the label through UpdateLabel, so
        /// the result does not depend on the order in which they are set.
        /// </summary>
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(
            nameof(Label), typeof(string), typeof(ValidatableEntry),
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable).UpdateLabel());

        public static readonly BindableProperty ShowLabelAsRequiredProperty = BindableProperty.Create(
            nameof(ShowLabelAsRequired), typeof(bool), typeof(ValidatableEntry), false,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable).UpdateLabel());

        public static readonly BindableProperty IsRequiredProperty = BindableProperty.Create(
            nameof(IsRequired), typeof(bool), typeof(ValidatableEntry), false,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable).UpdateLabel());

        /// <summary>
        /// Change callbacks run only when a value differs from the current one. A property left at
        /// its default therefore leaves the inner control at that control's own default instead of
        /// the value given here.
        /// </summary>
        public static readonly BindableProperty LabelFontSizeProperty = BindableProperty.Create(
            nameof(LabelFontSize), typeof(double), typeof(ValidatableEntry), 14d,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable)._label.FontSize = (double)newValue);

        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create(
            nameof(IsReadOnly), typeof(bool), typeof(ValidatableEntry), false,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable)._entry.IsReadOnly = (bool)newValue);

        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(
            nameof(MaxLength), typeof(int), typeof(ValidatableEntry), int.MaxValue,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable)._entry.MaxLength = (int)newValue);

        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(
            nameof(Keyboard), typeof(Keyboard), typeof(ValidatableEntry), Keyboard.Default,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable)._entry.Keyboard = (Keyboard)newValue);

        /// <summary>
        /// The telephone mask has ten X's, so an eleventh digit typed is dropped by MaskedBehavior,
        /// and the entry shows "(123) 456-7890" for 1234567890.
        /// </summary>
        public static readonly BindableProperty IsTelephoneEntryProperty = BindableProperty.Create(
            nameof(IsTelephoneEntry), typeof(bool), typeof(ValidatableEntry), false,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable).OnEntryKindChanged((bool)newValue, Keyboard.Telephone, "(XXX) XXX-XXXX"));

        /// <summary>
        /// The zip code mask has only X's, so the text stays bare digits cut to five.
        /// </summary>
        public static readonly BindableProperty IsZipCodeEntryProperty = BindableProperty.Create(
            nameof(IsZipCodeEntry), typeof(bool), typeof(ValidatableEntry), false,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable).OnEntryKindChanged((bool)newValue, Keyboard.Numeric, "XXXXX"));

        /// <summary>
        /// A null mask means only the keyboard changes for e-mail.
        /// </summary>
        public static readonly BindableProperty IsEmailEntryProperty = BindableProperty.Create(
            nameof(IsEmailEntry), typeof(bool), typeof(ValidatableEntry), false,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable).OnEntryKindChanged((bool)newValue, Keyboard.Email, null));

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(
            nameof(Placeholder), typeof(string), typeof(ValidatableEntry),
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable)._entry.Placeholder = (string)newValue);

        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(
            nameof(IsPassword), typeof(bool), typeof(ValidatableEntry), false,
            propertyChanged: (bindable, oldValue, newValue) => ((ValidatableEntry)bindable)._entry.IsPassword = (bool)newValue);

        private readonly Label _label = new Label();
        /// <summary>
        /// The only control the user types into; the internal Entry property exposes it within the
        /// assembly.
        /// </summary>
        private readonly ValidatableEntryBase _entry = new ValidatableEntryBase();
        private readonly Label _error = new Label { TextColor = Color.Red, FontSize = 12 };

        /// <summary>The entry the user types in.</summary>
        internal Entry Entry => _entry;

        public ValidatableEntry()
        {
            // Stays hidden until UpdateLabel sees a non-empty Label.
            _label.IsVisible = false;
            // The error label binds its own Text through NotEmptyConverter, so it takes no room
            // while FirstError is null or empty.
            _error.SetBinding(IsVisibleProperty, new Binding(nameof(Xamarin.Forms.Label.Text), source: _error, converter: new NotEmptyConverter()));
            Content = new StackLayout { Spacing = 0, Children = { _label, _entry, _error } };
        }

        public IValidatable ValidatableObject
        {
            get => (IValidatable)GetValue(ValidatableObjectProperty);
            set => SetValue(ValidatableObjectProperty, value);
        }

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public bool ShowLabelAsRequired
        {
            get => (bool)GetValue(ShowLabelAsRequiredProperty);
            set => SetValue(ShowLabelAsRequiredProperty, value);
        }

        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set => SetValue(IsRequiredProperty, value);
        }

        /// <summary>
        /// FontSizeConverter lets XAML give named sizes such as Small or Large as well as plain
        /// numbers.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double LabelFontSize
        {
            get => (double)GetValue(LabelFontSizeProperty);
            set => SetValue(LabelFontSizeProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public Keyboard Keyboard
        {
            get => (Keyboard)GetValue(KeyboardProperty);
            set => SetValue(KeyboardProperty, value);
        }

        public bool IsTelephoneEntry
        {
            get => (bool)GetValue(IsTelephoneEntryProperty);
            set => SetValue(IsTelephoneEntryProperty, value);
        }

        public bool IsZipCodeEntry
        {
            get => (bool)GetValue(IsZipCodeEntryProperty);
            set => SetValue(IsZipCodeEntryProperty, value);
        }

        public bool IsEmailEntry
        {
            get => (bool)GetValue(IsEmailEntryProperty);
            set => SetValue(IsEmailEntryProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public bool IsPassword
        {
            get => (bool)GetValue(IsPasswordProperty);
            set => SetValue(IsPasswordProperty, value);
        }

        private void OnValidatableObjectChanged(IValidatable validatable)
        {
            // The entry reads its ValidatableObject when its binding context arrives, so it is
            // set before the context flows down.
            _entry.ValidatableObject = validatable;
            // Two-way, so typing writes to the object's Value and changes to Value appear in the
            // entry. Value is looked up by name on whatever object is given.
            _entry.SetBinding(Entry.TextProperty, new Binding("Value", BindingMode.TwoWay, source: validatable));
            // Only the error text is bound here; its visibility follows through the converter set
            // up in the constructor.
            _error.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(nameof(IValidatable.FirstError), source: validatable));
        }

        private void OnEntryKindChanged(bool isKind, Keyboard keyboard, string mask)
        {
            // A false value changes nothing, so the keyboard and any mask already added stay in
            // place.
            if (!isKind)
            {
                return;
            }
            // This sets the inner entry directly, so it overrides a Keyboard value given earlier
            // and is overridden by one given later. The Keyboard property itself is not updated.
            _entry.Keyboard = keyboard;
            if (mask != null)
            {
                _entry.Behaviors.Add(new MaskedBehavior { Mask = mask });
            }
        }

        private void UpdateLabel()
        {
            _label.IsVisible = !string.IsNullOrEmpty(Label);
            // Either flag appends " *", so Label "Name" with IsRequired true shows "Name *". An
            // empty Label still becomes " *" when required, but the label stays hidden.
            _label.Text = ShowLabelAsRequired || IsRequired ? $"{Label} *" : Label;
        }

        private class NotEmptyConverter : IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => !string.IsNullOrEmpty(value as string);

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => throw new System.NotSupportedException();
        }
    }
}
