using SelviRo.Core.Controls;
using System.Linq;
using Xamarin.Forms;

namespace SelviRo.Core.Behaviors
{
    /// <summary>
    /// Keeps only the digits of what is typed into the entry.
    /// </summary>
    public class EntryNumericBehavior : Behavior<View>
    {
        // On a ValidatableEntry (the payment forms put it there) the behavior works on the entry it holds.
        private static Entry EntryOf(View view) => view as Entry ?? (view as ValidatableEntry)?.Entry;

        protected override void OnAttachedTo(View bindable)
        {
            EntryOf(bindable).TextChanged += OnTextChanged;
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            EntryOf(bindable).TextChanged -= OnTextChanged;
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
