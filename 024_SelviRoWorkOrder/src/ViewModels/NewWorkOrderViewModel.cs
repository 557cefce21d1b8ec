/*
 * View model for the new work order screen. It gathers a short description, a details text and
 * photo attachments, and enables Submit only when the description is filled and the details are
 * between the minimum and maximum length. Submitting creates the work order once and then uploads
 * the attachments; its ID and the set of uploaded attachments are kept, so a retry after a failed
 * upload resumes without creating a second work order. Navigation parameters can carry a portfolio
 * work order, which shows its category and maintenance item, picks the service call used to create
 * the order, and shapes how Cancel navigates back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using SelviRo.WorkOrder.Models;
using SelviRo.WorkOrder.Services;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.WorkOrder.ViewModels
{
    public class NewWorkOrderViewModel : AttachmentViewModelBase
    {
        #region Private variables

        /// <summary>
        /// Creates work orders, reports whether a response succeeded and uploads attachments.
        /// </summary>
        private readonly IWorkOrderService _workOrderService;
        /// <summary>
        /// Holds the required short description; its validation event is wired in the constructor.
        /// </summary>
        private ValidatableObject<string> _shortDescription = new ValidatableObject<string>();
        private string _details;

        private ObservableCollection<AttachmentModel> _attachments = new ObservableCollection<AttachmentModel>();

        private WorkOrderForPortfolio _workOrderForPortfolio;
        /// <summary>
        /// Stays null until the first successful creation; once set, later submits skip creation
        /// and only retry the attachment upload.
        /// </summary>
        private string _createdWorkOrderId;
        /// <summary>
        /// Attachments already uploaded for the created work order, so a retry after a failed
        /// upload sends only the rest.
        /// </summary>
        private readonly HashSet<AttachmentModel> _sentAttachments = new HashSet<AttachmentModel>();

        /// <summary>
        /// Bounds for the Details length check in the Details setter; both are set in the
        /// constructor.
        /// </summary>
        private readonly int maxLength;
        private readonly int minLength;
        private bool isCategoryVisible;
        private bool isMaintenanceItemVisible;
        private bool _showAttachments;
        /// <summary>
        /// Stays dark gray until Details is first set, then turns red or green as the length check
        /// fails or passes.
        /// </summary>
        private Color _boxBackgroundColor = Color.DarkGray;
        private bool _validateDetails;

        private string _categoryName;
        private string _maintenanceItemDescription;
        private bool _isEditing;

        #endregion


        #region Constructor 

        /// <summary>
        /// Adds the required-string rule to ShortDescription and subscribes OnValidated; Destroy
        /// removes that subscription.
        /// </summary>
        public NewWorkOrderViewModel(IWorkOrderService workOrderService, IPhotoService photoService, Config.Services.IConfigService configService) : base(photoService,configService)
        {
            maxLength = 7000;
            minLength = 3;
            _workOrderService = workOrderService;
            ShortDescription.Validations.Add(new RequiredStringValidationRule());
            ShortDescription.OnValidated += OnValidated;
        }

        #endregion


        #region Public Properties 
        public ValidatableObject<string> ShortDescription
        {
            get => _shortDescription;
            // The constructor attaches OnValidated only to the instance created with the field; an
            // object assigned here does not get that handler.
            set
            {
                if (Equals(_shortDescription, value))
                {
                    return;
                }

                _shortDescription = value;
                // Raising SubmitWorkOrderCommand makes bindings read the property again, which
                // builds a new Command whose CanExecute sees the current state.
                OnPropertyChanged(nameof(SubmitIsEnabled));
                OnPropertyChanged(nameof(SubmitWorkOrderCommand));
                OnPropertyChanged(nameof(ShortDescription));
            }
        }

        public ObservableCollection<AttachmentModel> Attachments
        {
            get => _attachments;
            set
            {
                if (Equals(_attachments, value))
                {
                    return;
                }

                _attachments = value;
                OnPropertyChanged(nameof(HasAttachments));
                OnPropertyChanged(nameof(Attachments));
            }
        }

        /// <summary>
        /// False when the collection is null or empty. Adding or removing items does not raise
        /// this, so GetImage and ConfirmDeleteAttachment raise it by hand.
        /// </summary>
        public bool HasAttachments
        {
            get
            {
                if (Attachments == null)
                {
                    return false;
                }

                return Attachments != null && Attachments.Any();
            }
        }

        public Command ShowAttachmentsCommand => new Command(() =>
        {
            ShowAttachments = !ShowAttachments;
        });

        /// <summary>
        /// Needs a non-empty description, non-empty details and a passed length check. Example:
        /// description "Leak" with details "ab" fails, because "ab" is under the minimum of 3.
        /// </summary>
        public bool SubmitIsEnabled =>
            !string.IsNullOrEmpty(ShortDescription.Value) && !string.IsNullOrEmpty(Details) && validateDetails;

        public bool IsCategoryVisible
        {
            get { return isCategoryVisible; }
            set
            {
                if (isCategoryVisible == value)
                    return;

                isCategoryVisible = value;
                OnPropertyChanged(nameof(IsCategoryVisible));
            }
        }
        public bool IsMaintenanceItemVisible
        {
            get { return isMaintenanceItemVisible; }
            set
            {
                if (isMaintenanceItemVisible == value)
                    return;

                isMaintenanceItemVisible = value;
                OnPropertyChanged(nameof(IsMaintenanceItemVisible));
            }
        }

        public bool ShowAttachments
        {
            get => _showAttachments;
            set
            {
                if (_showAttachments == value)
                    return;

                _showAttachments = value;
                // Also raises ShowAttachmentsCommand, so bindings pick up a new command instance.
                OnPropertyChanged(nameof(ShowAttachmentsCommand));
                OnPropertyChanged(nameof(ShowAttachments));
            }
        }

        public Color BoxBackgroundColor
        {
            get { return _boxBackgroundColor; }
            set
            {
                if (_boxBackgroundColor == value) 
                    return;
                
                _boxBackgroundColor = value;
                OnPropertyChanged(nameof(BoxBackgroundColor));
            }
        }

        /// <summary>
        /// Result of the Details length check; changing it refreshes Submit.
        /// </summary>
        public bool validateDetails
        {
            get { return _validateDetails; }
            set
            {
                if (_validateDetails == value) 
                    return;

                _validateDetails = value;
                OnPropertyChanged(nameof(SubmitIsEnabled));
                OnPropertyChanged(nameof(SubmitWorkOrderCommand));
                OnPropertyChanged(nameof(validateDetails));

            }
        }

        public string Details
        {
            get => _details;
            set
            {
                if (string.Equals(_details, value, StringComparison.Ordinal))
                    return;

                _details = value;
                OnPropertyChanged(nameof(SubmitIsEnabled));
                OnPropertyChanged(nameof(SubmitWorkOrderCommand));
                OnPropertyChanged(nameof(Details));

                // Example: "ab" (2 chars) turns the box red and invalid, "abc" turns it green and
                // valid, and 7001 chars turns it red. The notifications above fire before this
                // flag is updated, so the refresh that shows the new validity comes from the
                // validateDetails setter, and only when the validity flips.
                if (string.IsNullOrEmpty(_details) || _details.Length < minLength || _details.Length > maxLength)
                {
                    BoxBackgroundColor = Color.Red;
                    validateDetails = false;
                }
                else 
                {
                    BoxBackgroundColor = Color.DarkGreen;
                    validateDetails = true;
                }
            }
        }

        public string CategoryName
        {
            get => _categoryName;
            set
            {
                if (string.Equals(_categoryName, value, StringComparison.Ordinal))
                    return;

                _categoryName = value;
                OnPropertyChanged(nameof(CategoryName));
            }
        }
        
        public string MaintenanceItemDescription
        {
            get => _maintenanceItemDescription;
            set
            {
                if (string.Equals(_maintenanceItemDescription, value, StringComparison.Ordinal))
                    return;

                _maintenanceItemDescription = value;
                OnPropertyChanged(nameof(MaintenanceItemDescription));
            }
        }
        

        /// <summary>
        /// True while a submit is running; CanExecute reads it so a second tap cannot start another
        /// submit during the await.
        /// </summary>
        private bool IsEditing
        {
            get => _isEditing;
            set
            {
                if (_isEditing == value)
                    return;

                _isEditing = value;
                OnPropertyChanged(nameof(SubmitWorkOrderCommand));
                OnPropertyChanged(nameof(IsEditing));
            }
        }
        #endregion


        #region Commands
        /// <summary>
        /// Each read returns a new Command. The CanExecute function blocks the button while a
        /// submit runs or while SubmitIsEnabled is false, and IsEditing is cleared after the submit
        /// finishes, whatever its outcome.
        /// </summary>
        public Command SubmitWorkOrderCommand => new Command(async () =>
        {
            IsEditing = true;
            SubmitWorkOrderCommand.ChangeCanExecute();
            await SubmitWorkOrder();
            IsEditing = false;
            SubmitWorkOrderCommand.ChangeCanExecute();
        },() =>
        {
            return !IsEditing && SubmitIsEnabled;
        });

        public Command CancelCommand => new Command(async () =>
        {
            await Cancel();
        });

        public Command GetImageCommand => new Command(async () =>
        {
            await GetImage();
        });

        /// <summary>
        /// The command parameter must be the AttachmentModel to remove, since it is cast directly.
        /// </summary>
        public Command ConfirmDeleteAttachmentCommand => new Command(async (attachment) =>
        {
            await ConfirmDeleteAttachment((AttachmentModel)attachment);
        });
        #endregion


        #region Overriden Methods

        /// <summary>
        /// Returns whether Cancel went ahead, that is, whether the user confirmed or there was
        /// nothing to confirm.
        /// </summary>
        public override async Task<bool> GoBackButtonPressed()
        {
            return await Cancel(true);
        }

        /// <summary>
        /// Always true; back navigation from this page goes through GoBackButtonPressed and Cancel.
        /// </summary>
        public override bool SkipBaseGoBack()
        {
            return true;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                base.OnNavigatedTo(parameters);

                // Destroy sets Attachments to null, so the collection is rebuilt here when the
                // page is shown again.
                if (Attachments == null)
                {
                    Attachments = new ObservableCollection<AttachmentModel>();
                }

                if (parameters != null)
                {
                    // The parameter key is the type name. A missing value leaves the portfolio
                    // null, and SubmitWorkOrder then uses the plain AddWorkOrder call.
                    _workOrderForPortfolio = parameters.GetValue<WorkOrderForPortfolio>(nameof(WorkOrderForPortfolio));

                    if (_workOrderForPortfolio != null && _workOrderForPortfolio.ResponsibilityMaintenanceItem != null)
                    {
                        // Each label shows only when its text is not blank, but the names are
                        // copied even when blank.
                        IsCategoryVisible = !string.IsNullOrWhiteSpace(_workOrderForPortfolio.ResponsibilityMaintenanceItem.CategoryName);
                        IsMaintenanceItemVisible = !string.IsNullOrWhiteSpace(_workOrderForPortfolio.ResponsibilityMaintenanceItem.ItemDescription);
                        CategoryName = _workOrderForPortfolio.ResponsibilityMaintenanceItem.CategoryName;
                        MaintenanceItemDescription = _workOrderForPortfolio.ResponsibilityMaintenanceItem.ItemDescription;
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewWorkOrderViewModel), nameof(OnNavigatedTo)));
            }
        }

        #endregion


        #region Private Helpers

        private void OnValidated(EventArgs eventArgs)
        {
            try
            {
                // Refreshes Submit after each ShortDescription validation; the button reads a fresh
                // SubmitWorkOrderCommand, as after a Details change.
                RaisePropertyChanged(() => SubmitIsEnabled);
                RaisePropertyChanged(nameof(SubmitWorkOrderCommand));
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewWorkOrderViewModel),
                                nameof(OnValidated)));
            }
        }

        /// <summary>
        /// Unsubscribes from the validation event, drops the attachments and cleans up the photo
        /// service before the base teardown. Cancel and GetImage use Attachments, so they need
        /// OnNavigatedTo to run again before use.
        /// </summary>
        public override void Destroy()
        {
            ShortDescription.OnValidated -= OnValidated;

            Attachments = null;

            PhotoService.CleanUp();

            base.Destroy();
        }

        /// <summary>
        /// GetImageAttachment comes from the base class; a null result adds nothing.
        /// </summary>
        public async Task GetImage()
        {
            try
            {
                var attachment = await GetImageAttachment();

                if (attachment != null)
                {
                    Attachments.Add(attachment);

                    // Adding to the collection does not notify HasAttachments, so it is raised
                    // here.
                    RaisePropertyChanged(nameof(HasAttachments));
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewWorkOrderViewModel),
                    nameof(GetImage)));
            }
        }

        private async Task SubmitWorkOrder()
        {
            try
            {
                WorkOrderResponse response = null;

                // The first branch runs only on a first attempt with a portfolio context. When the
                // ID is already set, neither branch runs and response stays null.
                if (_createdWorkOrderId == null && _workOrderForPortfolio != null)
                {
                    _workOrderForPortfolio.Description = ShortDescription.Value;
                    _workOrderForPortfolio.Note = Details;
                    _workOrderForPortfolio.CategoryName = _workOrderForPortfolio.ResponsibilityMaintenanceItem?.CategoryName;
                    // ResponsibilityMaintenanceItem may be null, as OnNavigatedTo allows, so its
                    // fields are read with null checks.
                    _workOrderForPortfolio.MaintenanceItemID =_workOrderForPortfolio.ResponsibilityMaintenanceItem?.numPortfolioUsageMaintenanceItemID.ToString();
                    _workOrderForPortfolio.MaintenanceItem = _workOrderForPortfolio.ResponsibilityMaintenanceItem?.ItemDescription;
                    response = await _workOrderService.AddWorkOrderNew(_workOrderForPortfolio);
                }
                else if (_createdWorkOrderId == null)
                {
                    response = await _workOrderService.AddWorkOrder(ShortDescription.Value, Details);
                }
              
                // The ID check comes first, so the success check is never reached on a retry,
                // where response is null.
                if (_createdWorkOrderId != null || _workOrderService.GetIfRequestWasSuccessful(response))
                {
                    // Keeps the ID from the first success. Example: creation succeeds with ID "X"
                    // but an upload fails; the next submit skips creation and resends attachments
                    // to "X".
                    _createdWorkOrderId = _createdWorkOrderId ?? response.WorkOrderID;
                    //if we sucessfully sent attachments then show success message
                    if (await SendAttachments(_createdWorkOrderId))
                    {
                        await DialogService.ShowNotification(StringResources.DialogSuccess,
                            StringResources.WorkOrderAddSuccess, StringResources.DialogOKButton);

                        var par = new NavigationParameters();
                        // The same parameter Cancel passes when leaving with a portfolio category
                        // selected.
                        par.Add("GoBackToWorkOrderPage", true);
                        await NavigationService.GoBackAsync(par);
                    }

                }
                else
                {
                    // Shown only when creation was attempted and failed; no ID is stored, so the
                    // next submit tries creation again.
                    await DialogService.ShowNotification(StringResources.Alert,
                        StringResources.WorkOrderAddUnsuccessMessage, StringResources.DialogOKButton);
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewWorkOrderViewModel),
                    nameof(SubmitWorkOrder)));
            }
        }

        private async Task<bool> Cancel(bool fromGoBackButton = false)
        {
            try
            {
                // Defaults to true, so an empty form cancels without a prompt.
                var cancelMessage = true;

                //if they entered a value prompt the user first. Otherwise just cancel.
                if (!string.IsNullOrEmpty(ShortDescription.Value) || !string.IsNullOrEmpty(Details) ||
                    Attachments.Any())
                {
                    cancelMessage = await DialogService.ShowMessage(
                        StringResources.WorkOrderConfirmCancelHeader,
                        StringResources.WorkOrderConfirmCancelMessage,
                        StringResources.DialogYes,
                        StringResources.DialogNo);
                }

                if (cancelMessage)
                {
                    // A portfolio order with a category decides how to leave: the hardware back
                    // button does a plain go back, and the Cancel button passes
                    // GoBackToWorkOrderPage. Any other case does a plain go back.
                    if (_workOrderForPortfolio != null && !string.IsNullOrWhiteSpace(CategoryName))
                    {
                        if (fromGoBackButton)
                        {
                            //If cancel is pressed on the new work order page and the user previously left a 
                            //category selection and backs out, we want to keep the category screen
                            await NavigationService.GoBackAsync();
                        }
                        else
                        {
                            //even though the category screen should already be in the stack, the user
                            //may have clicked on the category and decided not to make a selection. We don't want
                            //to clear the screen so preform a legit go back to the newworkorder and then back 
                            //to the category page.
                            var par = new NavigationParameters();
                            par.Add("GoBackToWorkOrderPage", true);
                            await NavigationService.GoBackAsync(par);
                        }
                    }
                    else
                    {
                        await NavigationService.GoBackAsync();
                    }
                }

                // False when the user answered No, or when an exception occurred (see catch); then
                // no navigation took place.
                return cancelMessage;
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewWorkOrderViewModel),
                    nameof(Cancel)));
                return false;
            }
        }

        private async Task ConfirmDeleteAttachment(AttachmentModel attachment)
        {
            try
            {
                if (await DialogService.ShowMessage(
                    StringResources.ConfirmDeleteAttachmentTitle,
                    StringResources.ConfirmDeleteAttachmentMessage,
                    StringResources.DialogYes,
                    StringResources.DialogNo))
                {
                    // Removal changes only the local collection; the set of sent attachments is
                    // not touched.
                    Attachments.Remove(attachment);

                    RaisePropertyChanged(nameof(HasAttachments));
                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewWorkOrderViewModel),
                    nameof(ConfirmDeleteAttachment)));
            }
        }

        /// <summary>
        /// Returns true when there is nothing to send or every unsent attachment uploads. It stops
        /// at the first failure. Example with three attachments where the second fails: the first
        /// is recorded as sent and false is returned; on retry the first is skipped and the second
        /// and third are sent.
        /// </summary>
        private async Task<bool> SendAttachments(string encryptedWorkOrderId)
        {
            try
            {
                if (Attachments != null && Attachments.Any())
                {
                    //At this time, we want to save the attachment unencrypted and then encrypt field on the backend
                    //so that the WorkOrderIdNumber is saved correctly on the record. We can no longer do this on teh mobile (static)
                    foreach (var attachment in Attachments)
                    {
                        // Membership uses AttachmentModel's equality, so the same item in the
                        // collection is never sent twice.
                        if (_sentAttachments.Contains(attachment))
                            continue;

                        // The created work order ID is passed as the encryptedWorkOrderId
                        // parameter, and the third argument is false, matching the note above
                        // about storing attachments unencrypted.
                        if (!await _workOrderService.AddWorkOrderAttachment(encryptedWorkOrderId, attachment, false))
                        {
                            await DialogService.ShowNotification(StringResources.Alert,
                                StringResources.WorkOrderAttachmentUnsaved,
                                StringResources.DialogOKButton);

                            return false;
                        }

                        // Recorded only after a confirmed upload, so a failed item is tried again
                        // on the next submit.
                        _sentAttachments.Add(attachment);
                    }
                }
                
                return true;
            }
            catch (Exception e)
            {
                // Treated as a failed upload, so SubmitWorkOrder shows no success message and
                // stays on the page.
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(NewWorkOrderViewModel), nameof(SendAttachments)));
                return false;
            }
        }
        #endregion
    }
}
