/*
 * Declares what a booking view model exposes to its page. This covers visibility flags for the
 * booking steps and payment screens, and pickers for end time, guest count, space and visibility.
 * It also covers the booking and user models, plus commands for each step and payment choice.
 * Payment contact details are validatable wrappers alongside plain billing address strings.
 * ScriptCallback is the only method; every other member is a property.
 */
using SelviRo.Reservation.Services.Reservations;
using SelviRo.Reservation.Models;
using SelviRo.Core.ViewModels;
using SelviRo.Config.Services;
using Xamarin.Forms;
using SelviRo.Reservation.Services;
using System;
using SelviRo.Core.Localization;
using SelviRo.Core;
using System.Collections.Generic;
using SelviRo.Core.Models;
using SelviRo.Reservation.Enums;
using SelviRo.Payments.Services;
using SelviRo.Core.Templates;
using SelviRo.Core.Services;
using SelviRo.Core.Icons;
using SelviRo.Payments;
using Prism.Navigation;
using Xamarin.CommunityToolkit.Extensions;
using Newtonsoft.Json;
using Prism.Events;
using Prism.AppModel;

namespace SelviRo.Reservation.ViewModels.Amenities
{
    public interface IAmenityBookingViewModel
    {
        /// <summary>
        /// Each Show flag has only a getter here, so the page can read but not set which step or
        /// payment screen is displayed.
        /// </summary>
        bool ShowStepOne { get; }
        bool ShowStepFour { get; }
        bool ShowCreditCardPayment { get; }
        bool ShowCreditCardConfirmation { get; }
        bool ShowTransactionCompleted { get; }
        bool IsConfirmEnabled { get; set; }
        bool IsConfirmVisible { get; }
        bool BillingSameAsProperty { get; set; }
        bool TimerEnabled { get; set; }
        bool DisclosureAccepted { get; set; }

        /// <summary>
        /// The app's library targets netstandard2.0, which has no default interface members, so
        /// the view model implements it.
        /// </summary>
        ImageSource InfoImageSource { get; }

        /// <summary>
        /// Read-only for callers; how validity is computed is left to the implementation.
        /// </summary>
        bool IsValid { get; }
        decimal SecurityDeposit { get; set; }
        /// <summary>
        /// EndingTimes and Visibilities are get-only, while the selected EndTime, Visibility and
        /// SelectedVisibilityIndex can be set by bindings.
        /// </summary>
        PickerItem EndTime { get; set; }
        List<PickerItem> EndingTimes { get; }
        PickerItem<AmenityVisibility> Visibility { get; set; }
        bool IsVisibilityEnabled { get; set; }
        int SelectedVisibilityIndex { get; set; }
        List<PickerItem<AmenityVisibility>> Visibilities { get; }
        IAddress BillingAddress { get; }
        IAddress PropertyAddress { get; set; }
        User User { get; set; }
        BookingModel Model { get; set; }
        PickerItem SelectedGuest { get; set; }
        List<PickerItem> Guests { get; set; }
        int SelectedIndex { get; set; }
        Space SelectedSpace { get; set; }
        List<Space> Spaces { get; set; }
        DateTime SelectedDate { get; set; }
        /// <summary>
        /// The commands are get-only Xamarin.Forms Command instances, so views bind to them but
        /// cannot replace them.
        /// </summary>
        Command StepOneCommand { get; }
        Command StepFourCommand { get; }
        Command SubmitCommand { get; }
        Command CancelCommand { get; }
        Command DoneCommand { get; }
        Command CloseCommand { get; }
        Command TimerExpiredCommand { get; }
        Command PayNowCommand { get; }
        Command PayLaterCommand { get; }
        Command NoPayCommand { get; }
        Command OnInfoTapCommand { get; }
        Command ViewDocumentCommand { get; }

        bool DisclosureScrolledToBottom { get; set; }
        bool IsPayNowEnabled { get; set; }
        bool IsPayLaterEnabled { get; set; }
        bool IsBusy { get; set; }
        string Title { get; set; }
        string Notes { get; set; }
        string NotesText { get; set; }

        #region For Payment    
        /// <summary>
        /// Name, phone and email use validatable wrappers, whereas the billing address parts below
        /// are plain strings.
        /// </summary>
        ValidatableObject<string> LastName { get; set; }
        ValidatableObject<string> FirstName { get; set; }
        ValidatablePhoneNumber Phone { get; set; }
        ValidatableObject<string> Email { get; set; }

        string BillingAddressAddress1 { get; set; }
        string BillingAddressCity { get; set; }
        string BillingAddressState { get; set; }
        string BillingAddressZip { get; set; }
        #endregion

        bool FreeAmenity { get; set; }

        /// <summary>
        /// PaymentAmount is a double while SecurityDeposit is a decimal, so convert explicitly when
        /// combining them.
        /// </summary>
        double PaymentAmount { get; set; }

        WebViewSource WebViewSource { get; set; }

        /// <summary>
        /// This is the contract's sole method; it takes one string, and the interface fixes no
        /// format for it.
        /// </summary>
        void ScriptCallback(string data);

        bool IsPayabliEnabled { get; set; }

        bool RequireHomeownerNote { get; set; }

        bool NoteInstructionsVisible { get; set; }
    }
}
