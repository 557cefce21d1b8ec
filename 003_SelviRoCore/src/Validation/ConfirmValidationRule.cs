/*
 * Validation rule that checks a confirmation field against the field it confirms and keeps the
 * validity of both objects in step.
 */
using System;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;

namespace SelviRo.Core.Validation
{
	public class ConfirmValidationRule<T> : BaseValidationRule<T>
	{
		private readonly ValidatableObject<T> _confirmValidatableObject;
		private readonly ValidatableObject<T> _validatableObject;

		public ConfirmValidationRule(ValidatableObject<T> validatableObject, ValidatableObject<T> confirmValidatableObject, string validationMessage = null)
			: base(validationMessage)
		{
			_validatableObject = validatableObject;
			_confirmValidatableObject = confirmValidatableObject;
		}

		public override bool OnCheckValue(T value)
		{
			// Passes while the confirmation is still empty. Otherwise the original must be
			// non-empty and equal to it: "abc" against "abc" passes, "abc" against "abd" fails.
			// The value argument is not used.
			var containsValue = IsIt.NullOrEmpty(_confirmValidatableObject.Value) || (!IsIt.NullOrEmpty(_validatableObject.Value) && _validatableObject.Value.Equals(_confirmValidatableObject.Value));

			// Only after the confirmation has been edited does the rule write the shared result
			// onto both objects, clearing their errors on success, so fixing either field also
			// clears the other's error.
			if (_confirmValidatableObject.IsModified)
			{
				_validatableObject.IsValid = containsValue;

				if (containsValue)
					_validatableObject.Errors.Clear();

				_confirmValidatableObject.IsValid = containsValue;

				if (containsValue)
					_confirmValidatableObject.Errors.Clear();
			}

			return containsValue;
		}
	}
}
