using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Label of a required field: its text followed by a red asterisk.
    /// </summary>
    public class RequiredLabel : Label
    {
        /// <summary>
        /// The text without the asterisk. It is kept apart from Label.Text, which a label clears
        /// (and with it any binding) when its formatted text is set.
        /// </summary>
        public new static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(RequiredLabel), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var formatted = new FormattedString();
                formatted.Spans.Add(new Span { Text = (string)newValue });
                formatted.Spans.Add(new Span { Text = " *", TextColor = Color.Red });
                ((RequiredLabel)bindable).FormattedText = newValue == null ? null : formatted;
            });

        public new string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }
}
