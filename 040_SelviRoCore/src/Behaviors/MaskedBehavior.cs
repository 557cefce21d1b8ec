/*
 * Reformats an entry's text on each change. It pulls out the digits and pours them into Mask,
 * where every X takes the next digit and any other character is copied as is. Writing the
 * formatted text back raises TextChanged again, and that second pass yields the same string, so it
 * stops there.
 */
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace SelviRo.Core.Behaviors
{
    /// <summary>
    /// Formats the digits typed into the entry by a mask in which each X takes one digit, e.g.
    /// "(XXX) XXX-XXXX"; digits beyond the mask are dropped.
    /// </summary>
    public class MaskedBehavior : Behavior<Entry>
    {
        public string Mask { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += OnTextChanged;
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty mask or empty text is left alone, so clearing the field never triggers
            // formatting.
            if (string.IsNullOrEmpty(Mask) || string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            var formatted = Apply(e.NewTextValue);
            if (formatted != e.NewTextValue)
            {
                ((Entry)sender).Text = formatted;
            }
        }

        private string Apply(string text)
        {
            var digits = text.Where(char.IsDigit).ToArray();
            var result = new StringBuilder();
            var next = 0;
            foreach (var symbol in Mask)
            {
                // Output stops as soon as the digits run out, so no literal follows the last
                // digit. With mask "(XXX) XXX-XXXX" and digits 1234 the result is "(123) 4". Text
                // with no digits at all becomes empty.
                if (next == digits.Length)
                {
                    break;
                }
                result.Append(symbol == 'X' ? digits[next++] : symbol);
            }
            return result.ToString();
        }
    }
}
