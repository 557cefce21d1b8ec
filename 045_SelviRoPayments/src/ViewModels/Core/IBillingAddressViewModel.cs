/*
 * Extends the property address view with editable billing fields for a form. Each text field is a
 * ValidatableObject<string>, the state is a StateModel picked from BillingStates, and two flags
 * record whether billing matches the property and whether to save it.
 */
using SelviRo.Core.Models;
using SelviRo.Core.Templates;
using System.Collections.Generic;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface IBillingAddressViewModel : IPropertyAddressViewModel
    {
        IAddress PropertyAddress2 { get; set; }

        IAddress BillingAddress2 { get; set; }

        bool IsBillingSameAsProperty { get; set; }

        bool SaveBillingAddress { get; set; }

        //Billing Address fields
        ValidatableObject<string> ValidatableBillingName { get; set; }

        ValidatableObject<string> ValidatableBillingAddress { get; set; }

        ValidatableObject<string> ValidatableBillingCity { get; set; }

        StateModel BillingStateModel { get; set; }

        ValidatableObject<string> ValidatableBillingZip { get; set; }

        ValidatableObject<string> ValidatableBillingEmail { get; set; }

        ValidatableObject<string> ValidatableBillingPhone { get; set; }

        List<StateModel> BillingStates { get; }

        /// <summary>
        /// Read-only, and kept apart from the settable IsBillingSameAsProperty.
        /// </summary>
        bool SubBillingSameAsProperty { get; }
    }
}
