using System.ComponentModel;

namespace SelviRo.Reservation.ViewModels.Amenities
{
    /// <summary>
    /// The change notices of AmenityBookingViewModel's properties, one shared instance a property,
    /// so raising a change allocates nothing.
    /// </summary>
    internal static class AmenityBookingChangedArgs
    {
        internal static readonly PropertyChangedEventArgs AmenityId = new PropertyChangedEventArgs(nameof(AmenityId));
        internal static readonly PropertyChangedEventArgs BillingAddress = new PropertyChangedEventArgs(nameof(BillingAddress));
        internal static readonly PropertyChangedEventArgs BillingAddressAddress1 = new PropertyChangedEventArgs(nameof(BillingAddressAddress1));
        internal static readonly PropertyChangedEventArgs BillingAddressCity = new PropertyChangedEventArgs(nameof(BillingAddressCity));
        internal static readonly PropertyChangedEventArgs BillingAddressState = new PropertyChangedEventArgs(nameof(BillingAddressState));
        internal static readonly PropertyChangedEventArgs BillingAddressZip = new PropertyChangedEventArgs(nameof(BillingAddressZip));
        internal static readonly PropertyChangedEventArgs BillingSameAsProperty = new PropertyChangedEventArgs(nameof(BillingSameAsProperty));
        internal static readonly PropertyChangedEventArgs ConfirmationNumber = new PropertyChangedEventArgs(nameof(ConfirmationNumber));
        internal static readonly PropertyChangedEventArgs DataResponse = new PropertyChangedEventArgs(nameof(DataResponse));
        internal static readonly PropertyChangedEventArgs DepositDate = new PropertyChangedEventArgs(nameof(DepositDate));
        internal static readonly PropertyChangedEventArgs Email = new PropertyChangedEventArgs(nameof(Email));
        internal static readonly PropertyChangedEventArgs EndTime = new PropertyChangedEventArgs(nameof(EndTime));
        internal static readonly PropertyChangedEventArgs EndingTimes = new PropertyChangedEventArgs(nameof(EndingTimes));
        internal static readonly PropertyChangedEventArgs ExpirationMMYY = new PropertyChangedEventArgs(nameof(ExpirationMMYY));
        internal static readonly PropertyChangedEventArgs FirstName = new PropertyChangedEventArgs(nameof(FirstName));
        internal static readonly PropertyChangedEventArgs FreeAmenity = new PropertyChangedEventArgs(nameof(FreeAmenity));
        internal static readonly PropertyChangedEventArgs Guests = new PropertyChangedEventArgs(nameof(Guests));
        internal static readonly PropertyChangedEventArgs IsConfirmEnabled = new PropertyChangedEventArgs(nameof(IsConfirmEnabled));
        internal static readonly PropertyChangedEventArgs IsConfirmVisible = new PropertyChangedEventArgs(nameof(IsConfirmVisible));
        internal static readonly PropertyChangedEventArgs IsLoading = new PropertyChangedEventArgs(nameof(IsLoading));
        internal static readonly PropertyChangedEventArgs IsPayLaterEnabled = new PropertyChangedEventArgs(nameof(IsPayLaterEnabled));
        internal static readonly PropertyChangedEventArgs IsPayNowEnabled = new PropertyChangedEventArgs(nameof(IsPayNowEnabled));
        internal static readonly PropertyChangedEventArgs IsPayabliEnabled = new PropertyChangedEventArgs(nameof(IsPayabliEnabled));
        internal static readonly PropertyChangedEventArgs IsValid = new PropertyChangedEventArgs(nameof(IsValid));
        internal static readonly PropertyChangedEventArgs IsVisibilityEnabled = new PropertyChangedEventArgs(nameof(IsVisibilityEnabled));
        internal static readonly PropertyChangedEventArgs LastFour = new PropertyChangedEventArgs(nameof(LastFour));
        internal static readonly PropertyChangedEventArgs LastName = new PropertyChangedEventArgs(nameof(LastName));
        internal static readonly PropertyChangedEventArgs Model = new PropertyChangedEventArgs(nameof(Model));
        internal static readonly PropertyChangedEventArgs NoPayCommand = new PropertyChangedEventArgs(nameof(NoPayCommand));
        internal static readonly PropertyChangedEventArgs NoteInstructions = new PropertyChangedEventArgs(nameof(NoteInstructions));
        internal static readonly PropertyChangedEventArgs NoteInstructionsVisible = new PropertyChangedEventArgs(nameof(NoteInstructionsVisible));
        internal static readonly PropertyChangedEventArgs Notes = new PropertyChangedEventArgs(nameof(Notes));
        internal static readonly PropertyChangedEventArgs NotesText = new PropertyChangedEventArgs(nameof(NotesText));
        internal static readonly PropertyChangedEventArgs PayLaterCommand = new PropertyChangedEventArgs(nameof(PayLaterCommand));
        internal static readonly PropertyChangedEventArgs PayNowCommand = new PropertyChangedEventArgs(nameof(PayNowCommand));
        internal static readonly PropertyChangedEventArgs Payload = new PropertyChangedEventArgs(nameof(Payload));
        internal static readonly PropertyChangedEventArgs PaymentAmount = new PropertyChangedEventArgs(nameof(PaymentAmount));
        internal static readonly PropertyChangedEventArgs PaymentOptions = new PropertyChangedEventArgs(nameof(PaymentOptions));
        internal static readonly PropertyChangedEventArgs Phone = new PropertyChangedEventArgs(nameof(Phone));
        internal static readonly PropertyChangedEventArgs PropertyAddress = new PropertyChangedEventArgs(nameof(PropertyAddress));
        internal static readonly PropertyChangedEventArgs RequireHomeownerNote = new PropertyChangedEventArgs(nameof(RequireHomeownerNote));
        internal static readonly PropertyChangedEventArgs SecurityDeposit = new PropertyChangedEventArgs(nameof(SecurityDeposit));
        internal static readonly PropertyChangedEventArgs SelectedDate = new PropertyChangedEventArgs(nameof(SelectedDate));
        internal static readonly PropertyChangedEventArgs SelectedGuest = new PropertyChangedEventArgs(nameof(SelectedGuest));
        internal static readonly PropertyChangedEventArgs SelectedIndex = new PropertyChangedEventArgs(nameof(SelectedIndex));
        internal static readonly PropertyChangedEventArgs SelectedSpace = new PropertyChangedEventArgs(nameof(SelectedSpace));
        internal static readonly PropertyChangedEventArgs SelectedTimeSlot = new PropertyChangedEventArgs(nameof(SelectedTimeSlot));
        internal static readonly PropertyChangedEventArgs SelectedVisibilityIndex = new PropertyChangedEventArgs(nameof(SelectedVisibilityIndex));
        internal static readonly PropertyChangedEventArgs ShowCreditCardConfirmation = new PropertyChangedEventArgs(nameof(ShowCreditCardConfirmation));
        internal static readonly PropertyChangedEventArgs ShowCreditCardPayment = new PropertyChangedEventArgs(nameof(ShowCreditCardPayment));
        internal static readonly PropertyChangedEventArgs ShowStepFour = new PropertyChangedEventArgs(nameof(ShowStepFour));
        internal static readonly PropertyChangedEventArgs ShowStepOne = new PropertyChangedEventArgs(nameof(ShowStepOne));
        internal static readonly PropertyChangedEventArgs ShowStepThree = new PropertyChangedEventArgs(nameof(ShowStepThree));
        internal static readonly PropertyChangedEventArgs ShowStepTwo = new PropertyChangedEventArgs(nameof(ShowStepTwo));
        internal static readonly PropertyChangedEventArgs ShowTransactionCompleted = new PropertyChangedEventArgs(nameof(ShowTransactionCompleted));
        internal static readonly PropertyChangedEventArgs Spaces = new PropertyChangedEventArgs(nameof(Spaces));
        internal static readonly PropertyChangedEventArgs TimerEnabled = new PropertyChangedEventArgs(nameof(TimerEnabled));
        internal static readonly PropertyChangedEventArgs Token = new PropertyChangedEventArgs(nameof(Token));
        internal static readonly PropertyChangedEventArgs TokenId = new PropertyChangedEventArgs(nameof(TokenId));
        internal static readonly PropertyChangedEventArgs User = new PropertyChangedEventArgs(nameof(User));
        internal static readonly PropertyChangedEventArgs VelberelPaymentToken = new PropertyChangedEventArgs(nameof(VelberelPaymentToken));
        internal static readonly PropertyChangedEventArgs Visibility = new PropertyChangedEventArgs(nameof(Visibility));
        internal static readonly PropertyChangedEventArgs WebViewSource = new PropertyChangedEventArgs(nameof(WebViewSource));
    }
}
