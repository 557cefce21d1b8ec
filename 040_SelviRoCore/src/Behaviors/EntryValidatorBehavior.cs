/*
 * Triggers validation of an IValidatable, handed in through the constructor, from an entry's
 * events. Text changes validate only once the object reports IsModified, while losing focus
 * validates every time.
 */
using SelviRo.Core.Validation;
using Xamarin.Forms;

namespace SelviRo.Core.Behaviors
{
    /// <summary>
    /// Validates the entry's ValidatableObject as the user types and when the entry loses focus.
    /// </summary>
    public class EntryValidatorBehavior : Behavior<Entry>
    {
        private readonly IValidatable _validatable;

        public EntryValidatorBehavior(IValidatable validatable)
        {
            _validatable = validatable;
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            // Both handlers are removed again in OnDetachingFrom, so a detached entry keeps no
            // reference to this behavior.
            bindable.TextChanged += OnTextChanged;
            bindable.Unfocused += OnUnfocused;
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            bindable.Unfocused -= OnUnfocused;
            base.OnDetachingFrom(bindable);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // A null object turns both handlers into no-ops.
            if (_validatable != null && _validatable.IsModified)
            {
                _validatable.Validate();
            }
        }

        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            _validatable?.Validate();
        }
    }
}
