using System.Linq;
using Xamarin.Forms;

namespace SelviRo.Core.Behaviors
{
    /// <summary>
    /// Keeps only the digits of what is typed into the entry.
    /// </summary>
    public class EntryNumericBehavior : Behavior<Entry>
    {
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

        private static void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            var digits = new string(e.NewTextValue.Where(char.IsDigit).ToArray());
            if (digits != e.NewTextValue)
            {
                ((Entry)sender).Text = digits;
            }
        }
    }
}
