using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Label of a required field: its text followed by a red asterisk.
    /// </summary>
    public class RequiredLabel : Label
    {
        /// <summary>
        /// Its own Text: Label clears FormattedText whenever its Text is set, so the text is kept
        /// here and shown through FormattedText alone.
        /// </summary>
        public static new readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(RequiredLabel), null,
            propertyChanged: (bindable, oldValue, newValue) => ((RequiredLabel)bindable).Show((string)newValue));

        public new string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        private void Show(string text)
        {
            var formatted = new FormattedString();
            if (text != null)
            {
                formatted.Spans.Add(new Span { Text = text });
                formatted.Spans.Add(new Span { Text = " *", TextColor = Color.Red });
            }
            FormattedText = formatted;
        }
    }
}
