/*
 * Wraps one value of type T with a list of validation rules, the error messages from the last
 * check, and validity and modified flags for binding. Setting Value stores it, notifies and marks
 * the object modified, but runs no rules. Validate refreshes Errors, IsValid and FirstError and
 * fires OnValidated.
 */
using SelviRo.Core.Validation;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prism.Mvvm;
using System;

namespace SelviRo.Core.Models
{
    public class ValidatableObject<T> : BindableBase, INotifyPropertyChanged, IValidatable<T>
    {
        protected T _value;

        public delegate void ValidatedEventHandler(EventArgs eventArgs);

        public event ValidatedEventHandler OnValidated;

        List<IValidationRule<T>> _validations = new List<IValidationRule<T>>();

        public List<IValidationRule<T>> Validations
        {
            get => _validations;
            set
            {
                if (Equals(_validations, value)) return;
                _validations = value;
                OnPropertyChanged(nameof(Validations));
            }
        }

        List<string> _errors = new List<string>();
        public List<string> Errors
        {
            get => _errors;
            set
            {
                if (Equals(_errors, value)) return;
                _errors = value;
                OnPropertyChanged(nameof(FirstError));
                OnPropertyChanged(nameof(Errors));
            }
        }

        /// <summary>
        /// Null when there are no errors; otherwise the message of the first failing rule, in rule
        /// order.
        /// </summary>
        public string FirstError => Errors.Any() ? Errors[0] : null;

        public virtual T Value
        {
            get => _value;
            set
            {
                if (object.Equals(_value, value)) return;
                _value = value;
                OnPropertyChanged(nameof(Value));
                // Once set, this stays true unless a caller resets IsModified.
                IsModified = true;
            }
        }

        bool _isValid = true;
        [NotifyParentProperty(true)]
        public bool IsValid
        {
            get => _isValid;
            set
            {
                if (_isValid == value) return;
                _isValid = value;
                OnPropertyChanged(nameof(IsValid));
            }
        }

        bool _isModified;
        public bool IsModified
        {
            get => _isModified;
            set
            {
                if (_isModified == value) return;
                _isModified = value;
                OnPropertyChanged(nameof(IsModified));
            }
        }

        public bool Validate()
        {
            // Clears the list in place first, so when Validations is null the old errors are gone
            // and the object ends up valid.
            Errors.Clear();

            IEnumerable<string> errors = Validations?.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage);

            if (errors != null)
            {
                // Replaces the list with a new one, which notifies both FirstError and Errors. For
                // example, with two rules where only the first fails, Errors holds one message and
                // IsValid becomes false.
                Errors = errors.ToList();
            }

            IsValid = !Errors.Any();
            // Raises IsValid again even when its setter returned early, so bindings refresh on
            // every call.
            base.RaisePropertyChanged("IsValid");
            OnValidated?.Invoke(EventArgs.Empty);

            return IsValid;
        }
    }
}
