/*
 * Collects a written reason for declining a board invoice and sends it to the approval service.
 * Navigation parameters supply the invoice and the page the user came from. A validation handler
 * on the reason field keeps form validity current. Submitting asks for confirmation, calls the
 * service with the invoice ID and the reason, shows a success or failure notification, then
 * navigates back by a depth chosen from the origin. The back button goes through Cancel, which
 * asks before discarding typed text. The validation handler is attached in the constructor and
 * detached in Destroy.
 */
using SelviRo.BoardOverview.Models.BoardInvoiceApproval;
using SelviRo.BoardOverview.Services.InvoiceApproval;
using SelviRo.BoardOverview.ViewModels.Enums;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SelviRo.BoardOverview.ViewModels.InvoiceApproval
{
    public class InvoiceApprovalDeclineReasonViewModel: ViewModelBase
    {
        #region Private Members

        private readonly IBoardInvoiceApprovalService _boardInvoiceApprovalService;
        /// <summary>
        /// Read from the "declineFrom" parameter on arrival and read again only when SubmitCommand
        /// runs, where it picks how many levels to climb.
        /// </summary>
        private DeclineInvoiceFrom _declineFrom;
        /// <summary>
        /// Read from the "invoice" parameter on arrival. DeclineInvoice uses its InvoiceID, so any
        /// failure reading it lands in that method's catch block.
        /// </summary>
        private BoardInvoiceModel _invoiceModel;
        /// <summary>
        /// Created at field initialisation so the constructor can attach the rule and handler
        /// before any binding reads DeclineReason.
        /// </summary>
        ValidatableObject<string> _declineReason = new ValidatableObject<string>();
        #endregion

        #region PublicProperying

        public InvoiceApprovalDeclineReasonViewModel(IBoardInvoiceApprovalService boardInvoiceApprovalService,
                                                    IConfigService configService) : base(configService)
        {
            _boardInvoiceApprovalService = boardInvoiceApprovalService;
            InitializeValidationProperty();
        }

        public ValidatableObject<string> DeclineReason
        {
            get => _declineReason;
            set
            {
                // Assigning the same instance raises no notifications.
                if (Equals(_declineReason, value)) return;

                _declineReason = value;

                OnPropertyChanged(nameof(IsFormValid));
                OnPropertyChanged(nameof(DeclineReason));
            }
        }

        /// <summary>
        /// Both conditions must hold. Because OnNavigatedTo clears IsModified, a fresh visit
        /// reports false until the user edits the field.
        /// </summary>
        public bool IsFormValid => DeclineReason.IsValid && DeclineReason.IsModified;

        /// <summary>
        /// A new Command is built on every read and has no CanExecute predicate. It reads
        /// _declineFrom when it runs, not when it is built.
        /// </summary>
        public Command SubmitCommand => new Command(async () => { await DeclineInvoice(_declineFrom); });

        public override void OnNavigatedTo(Prism.Navigation.INavigationParameters parameters)
        {
            try
            {
                _invoiceModel = parameters.GetValue<BoardInvoiceModel>("invoice");
                _declineFrom = parameters.GetValue<DeclineInvoiceFrom>("declineFrom");
                // Resets the edited flag on each arrival so the form starts out not valid.
                DeclineReason.IsModified = false;

                base.OnNavigatedTo(parameters);
            }
            catch(Exception ex)
            {
                base.ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalDeclineReasonViewModel), nameof(OnNavigatedTo)), showMessage: true);
            }
            finally
            {
                // Clears the busy state whether or not reading the parameters threw.
                IsBusy = false;
            }
        }

        public override async Task<bool> GoBackButtonPressed() => await Cancel();

        public override bool SkipBaseGoBack() => true;

        public override void Destroy()
        {
            base.Destroy();
            // Unsubscribes so the validatable object no longer holds a reference to this view
            // model.
            _declineReason.OnValidated -= OnEntryValidated;
        }
        #endregion

        #region Private Methods

        private void OnEntryValidated(EventArgs eventArgs)
        {
            try
            {
                // Each validation run re-raises IsFormValid, since the getter depends on state
                // inside DeclineReason that this class does not otherwise observe.
                RaisePropertyChanged(() => IsFormValid);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalDeclineReasonViewModel), nameof(OnEntryValidated)), showMessage: true);
            }
        }

        private async Task DeclineInvoice(DeclineInvoiceFrom declineFrom)
        {
            try
            {
                var result = await DialogService.ShowMessage(StringResources.BoardInvoice_DeclineInvoice, StringResources.BoardInvoice_DeclineInvoiceMessage, StringResources.DialogYes, StringResources.DialogNo);
                if (result)
                {
                    // The busy state is set only after the user confirms. Answering No skips the
                    // service call and navigation, and finally still clears IsBusy.
                    IsBusy = true;

                    var declineInvoiceResponse = await _boardInvoiceApprovalService.DeclineInvoice(_invoiceModel.InvoiceID, DeclineReason.Value);
                    // A response with Saved false shows the alert text instead of the success
                    // text.
                    if (declineInvoiceResponse.Saved)
                        await DialogService.ShowNotification(StringResources.DialogSuccess, StringResources.BoardInvoice_DeclineInvoiceSuccess, StringResources.DialogOKButton, null);
                    else
                        await DialogService.ShowNotification(StringResources.Alert, StringResources.BoardInvoice_DeclineInvoiceUnsuccessMessage, StringResources.DialogOKButton, null);

                    // Navigation runs after either notification, so a failed decline still leaves
                    // the screen. The path climbs one level from the main page, two from details, and
                    // three for any other origin.
                    switch (declineFrom)
                    {
                        case DeclineInvoiceFrom.MainPage:
                            await NavigationService.NavigateAsync("../");
                            break;
                        case DeclineInvoiceFrom.DetailsPage:
                            await NavigationService.NavigateAsync("../../");
                            break;
                        default:
                            await NavigationService.NavigateAsync("../../../");
                            break;
                    }
                }
            }
            catch(Exception ex)
            {
                base.ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalDeclineReasonViewModel), nameof(DeclineInvoice)), showMessage: true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task<bool> Cancel()
        {
            try
            {
                // Starts as true so an empty or whitespace-only reason, such as "  ", goes back
                // without a prompt.
                var cancelMessage = true;
                if (!string.IsNullOrWhiteSpace(DeclineReason.Value))
                {
                    cancelMessage = await DialogService.ShowMessage(StringResources.BoardInvoice_DeclineInvoiceLabel, StringResources.BoardInvoice_DeclineInvoiceAlert, StringResources.DialogYes, StringResources.DialogNo);
                }                

                if (cancelMessage)
                {
                    await NavigationService.GoBackAsync();
                }
                // Returns the user's choice. Answering No keeps the page open and yields false, as
                // does any exception caught below.
                return cancelMessage;
            }
            catch (Exception ex)
            {
                base.ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(InvoiceApprovalDeclineReasonViewModel), nameof(Cancel)), showMessage: true);
                return false;
            }
        }

        private void InitializeValidationProperty()
        {
            // IsValid is evaluated against this rule. OnValidated then drives OnEntryValidated
            // after each check.
            DeclineReason.Validations.Add(new RequiredStringValidationRule());
            DeclineReason.OnValidated += OnEntryValidated;
        }
        #endregion
    }
}
