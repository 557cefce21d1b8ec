using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    /// <summary>
    /// Label of a required field: its text followed by a red asterisk.
    /// </summary>
    public class RequiredLabel : Label
    {
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == TextProperty.PropertyName && Text != null)
            {
                var formatted = new FormattedString();
                formatted.Spans.Add(new Span { Text = Text });
                formatted.Spans.Add(new Span { Text = " *", TextColor = Color.Red });
                FormattedText = formatted;
            }
        }
    }
}
