/*
 * Extends Entry so that a validatable object drives its underline colour. Whenever the binding
 * context changes, the entry swaps its previous validator behavior and colour triggers for fresh
 * ones built around the current ValidatableObject. Each trigger pairs the object's IsValid, or the
 * entry's own focus, with the object's IsModified flag and sets LineColorBehavior's line colour:
 * silver while unmodified, red when modified and invalid, green when modified and valid, and navy
 * when focused and unmodified.
 */
using SelviRo.Core.Behaviors;
using SelviRo.Core.Validation;
using Xamarin.Forms;

namespace SelviRo.Core.Controls
{
    public class ValidatableEntryBase : Entry
    {
        /*********************************************************************************
         * ValidatableObject
        *********************************************************************************/
        public static readonly BindableProperty ValidatableObjectProperty = BindableProperty.Create(
            propertyName: nameof(ValidatableObject),
            returnType: typeof(IValidatable),
            declaringType: typeof(ValidatableEntryBase));

        public IValidatable ValidatableObject
        {
            get => (IValidatable)GetValue(ValidatableObjectProperty);
            set => SetValue(ValidatableObjectProperty, value);
        }


        protected override void OnBindingContextChanged()
        {
            // Removing the previous behavior and triggers stops repeated context changes from
            // stacking duplicates that stay bound to an older object.
            if (_validatorBehavior != null)
                Behaviors.Remove(_validatorBehavior);
            if (_lineTriggers != null)
                foreach (var old in _lineTriggers)
                    Triggers.Remove(old);
            // The behavior and the triggers read ValidatableObject here, so they follow whatever
            // object it holds at this moment.
            _validatorBehavior = new EntryValidatorBehavior(ValidatableObject);
            Behaviors.Add(_validatorBehavior);
            _lineTriggers = new TriggerBase[]
            {
                CreateMultiTrigger(ValidatableObject, nameof(ValidatableObject.IsValid), false, Color.Silver, false),
                CreateMultiTrigger(ValidatableObject, nameof(ValidatableObject.IsValid), false, Color.Red, true),
                CreateMultiTrigger(ValidatableObject, nameof(ValidatableObject.IsValid), true, Color.Green, true),
                CreateMultiTrigger(ValidatableObject, nameof(ValidatableObject.IsValid), true, Color.Silver, false),
                CreateMultiTrigger(this, nameof(IsFocused), true, Color.Navy, false)
            };
            foreach (var t in _lineTriggers)
                Triggers.Add(t);
            base.OnBindingContextChanged();
        }

        private Behavior _validatorBehavior;
        private TriggerBase[] _lineTriggers;

        /// <summary>
        /// A trigger fires only when both conditions hold: the value at path on source equals
        /// value, and IsModified equals modified. For example, value false with modified true gives
        /// red.
        /// </summary>
        private MultiTrigger CreateMultiTrigger(object source, string path, bool value, Color color, bool modified)
        {
            var t = new MultiTrigger(typeof(Entry));
            t.Conditions.Add(new BindingCondition { Value = value, Binding = new Binding { Path = path, Source = source } });
            t.Conditions.Add(new BindingCondition { Value = modified, Binding = new Binding { Path = nameof(ValidatableObject.IsModified), Source = ValidatableObject } });
            t.Setters.Add(new Setter { Property = LineColorBehavior.LineColorProperty, Value = color });
            return t;
        }

    }
}
