/*
 * Shows one work order's details, notes and attachments, and lets the user expand extra fields,
 * open notes and attachments, add a note or a photo attachment, and open an info popup. Navigation
 * drives the loading: GetWorkOrderData reads the IsPortfolioEnabled flag and the WorkOrderItem
 * from the parameters, fetches the full details by id and hands them to Populate. Populate copies
 * notes and attachments into observable collections and resets the visibility flags. The show-more
 * command flips ShouldShowMore and recomputes each optional field's flag from the loaded details;
 * vendor, category, item and the two dates also require IsPortfolioEnabled. A successful
 * attachment upload, or a return with FromSavingNote, triggers a fresh fetch and Populate, which
 * collapses the expanded fields again.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelviRo.Core;
using SelviRo.Core.Extensions;
using SelviRo.Core.Icons;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.WorkOrder.Extensions;
using SelviRo.WorkOrder.Models;
using SelviRo.WorkOrder.Services;
using SelviRo.WorkOrder.Templates;
using Prism.Common;
using Prism.Navigation;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelviRo.Config.Services;

namespace SelviRo.WorkOrder.ViewModels
{
    /// <summary>
    /// Implements IAddNote, so the add-note page, which receives this instance, can save through
    /// AddNote.
    /// </summary>
    public class WorkOrderDetailsViewModel : AttachmentViewModelBase, IWorkOrderDetailsViewModel, IAddNote
    {
        private string? _workOrderId;
        private string? _showButtonText;
        private bool _isPortfolioEnabled;
        private bool _shouldShowMore;
        private bool _shouldShowVendor;
        private bool _shouldShowHomePhone;
        private bool _shouldShowEmail;
        private bool _shouldShowCategory;
        private bool _shouldShowItem;
        private bool _shouldShowDueDate;
        private bool _shouldShowFollowUpDate;
        /// <summary>
        /// Starts true so the button shows before the details load; Populate then hides it when the
        /// work order's comments are not editable.
        /// </summary>
        private bool _shouldShowAddNoteButton = true;
        private ObservableCollection<WorkOrderAttachment>? _attachments;
        private ObservableCollection<WorkOrderNote>? _notes;
        private WorkOrderDetails? _workOrder;
        private Models.WorkOrder? _order;
        /// <summary>
        /// These guards are read by the navigation commands' can-execute predicates. Each is
        /// cleared while its navigation runs and restored in a finally block, even when the
        /// navigation fails.
        /// </summary>
        private bool _canNavigateToAttachment = true;
        private bool _canNavigateToNote = true;

        private readonly IWorkOrderService _workOrderService;
        
        
        public WorkOrderDetailsViewModel(IWorkOrderService workOrderService, IPhotoService photoService, IConfigService configService) : base(photoService, configService) => _workOrderService = workOrderService;

        /// <summary>
        /// The parent id is sent as a string, and the service's success flag is returned to the
        /// caller unchanged.
        /// </summary>
        public async Task<bool> AddNote(string note, int parentId)
        {
            return await _workOrderService.AddWorkOrderComment(note, parentId.ToString());
        }

        /// <summary>
        /// Loading runs in an async void helper, so this method returns before the fetch completes,
        /// and the base handler is called only from inside that helper.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters? parameters)
        {
            GetWorkOrderData(parameters);
        }

        //Properties
        private string WorkOrderId
        {
            // The null-forgiving getter returns null until GetWorkOrderData has run. The stored
            // value goes as is to the fetch, attachment and PDF calls, while calls that need it in
            // plain form pass it through EncryptionService.Decrypt first.
            get => _workOrderId!;
            set
            {
                if (string.Equals(_workOrderId, value, StringComparison.Ordinal)) 
                {
                    return;
                }

                _workOrderId = value;
                OnPropertyChanged();
            }
        }
        public string ShowButtonText
        {
            get => _showButtonText!;
            set
            {
                if (string.Equals(_showButtonText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _showButtonText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Also raises a change for ShowMoreOrLessCommand, whose getter builds a new Command, so
        /// bindings pick up a fresh instance; ShouldShowMore and WorkOrderDetails do the same.
        /// </summary>
        private bool IsPortfolioEnabled
        {
            get => _isPortfolioEnabled;
            set
            {
                if (_isPortfolioEnabled == value) 
                {
                    return;
                }

                _isPortfolioEnabled = value;
                OnPropertyChanged(nameof(ShowMoreOrLessCommand));
                OnPropertyChanged(nameof(IsPortfolioEnabled));
            }
        }

        public bool ShouldShowMore
        {
            get => _shouldShowMore;
            set
            {
                if (_shouldShowMore == value) 
                {
                    return;
                }

                _shouldShowMore = value;
                OnPropertyChanged(nameof(ShowMoreOrLessCommand));
                OnPropertyChanged(nameof(ShouldShowMore));
            }
        }

        public bool ShouldShowVendor
        {
            get => _shouldShowVendor;
            set
            {
                if (_shouldShowVendor == value) 
                {
                    return;
                }

                _shouldShowVendor = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowHomePhone
        {
            get => _shouldShowHomePhone;
            set
            {
                if (_shouldShowHomePhone == value) 
                {
                    return;
                }

                _shouldShowHomePhone = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowEmail
        {
            get => _shouldShowEmail;
            set
            {
                if (_shouldShowEmail == value) 
                {
                    return;
                }

                _shouldShowEmail = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowCategory
        {
            get => _shouldShowCategory;
            set
            {
                if (_shouldShowCategory == value) 
                {
                    return;
                }

                _shouldShowCategory = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowItem
        {
            get => _shouldShowItem;
            set
            {
                if (_shouldShowItem == value) 
                {
                    return;
                }

                _shouldShowItem = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowDueDate
        {
            get => _shouldShowDueDate;
            set
            {
                if (_shouldShowDueDate == value) 
                {
                    return;
                }

                _shouldShowDueDate = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowFollowUpDate
        {
            get => _shouldShowFollowUpDate;
            set
            {
                if (_shouldShowFollowUpDate == value) 
                {
                    return;
                }

                _shouldShowFollowUpDate = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldShowAddNoteButton
        {
            get => _shouldShowAddNoteButton;
            set
            {
                if (_shouldShowAddNoteButton == value)
                {
                    return;
                }

                _shouldShowAddNoteButton = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null until Populate runs; each load replaces the collection instead of editing it.
        /// </summary>
        public ObservableCollection<WorkOrderAttachment> Attachments
        {
            get => _attachments!;
            set
            {
                if (Equals(_attachments, value))
                {
                    return;
                }

                _attachments = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<WorkOrderNote> Notes
        {
            get => _notes!;
            set
            {
                if (Equals(_notes, value))
                {
                    return;
                }

                _notes = value;
                OnPropertyChanged();
            }
        }
        
        public WorkOrderDetails? WorkOrderDetails
        {
            get => _workOrder;
            set
            {
                if (Equals(_workOrder, value))
                {
                    return;
                }

                _workOrder = value;
                OnPropertyChanged(nameof(ShowMoreOrLessCommand));
                OnPropertyChanged(nameof(WorkOrderDetails));
            }
        }

        public Models.WorkOrder? WorkOrder
        {
            get => _order;
            set
            {
                if (Equals(_order, value))
                {
                    return;
                }

                _order = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each read sets a fixed colour on the circle-info image source before returning it.
        /// </summary>
        public ImageSource InfoImageSource
        {
            get
            {
                var imageSource  = ImageSources.CircleInfo;
                imageSource.Color = Color.FromHex("#016297");
                return imageSource;
            }
        }

        /// <summary>
        /// Expects non-null details: a null argument throws at the first dereference, and both
        /// callers' catch blocks pass that to ExceptionHandlingSvc.
        /// </summary>
        private void Populate(WorkOrderDetails? workOrder)
        {
            WorkOrderDetails = workOrder;
            ShouldShowAddNoteButton = !workOrder!.IsNotEditableWorkorderComment;
            
            // ShouldShowMore is reset first, and every optional-field flag below ANDs it, so all
            // of them come out false on each load. For example, with portfolio enabled and a
            // vendor set, ShouldShowVendor stays false until show-more is tapped.
            ShouldShowMore = false;
            ShowButtonText = StringResources.more;
            ShouldShowVendor = IsPortfolioEnabled && !string.IsNullOrWhiteSpace(workOrder.Vendor) && ShouldShowMore;
            ShouldShowHomePhone = !string.IsNullOrWhiteSpace(workOrder.Phone) && ShouldShowMore;
            ShouldShowEmail = !string.IsNullOrWhiteSpace(workOrder.EmailAddress) && ShouldShowMore;
            ShouldShowCategory = IsPortfolioEnabled && ShouldShowMore && !string.IsNullOrWhiteSpace(workOrder.CategoryName);
            ShouldShowItem = IsPortfolioEnabled && ShouldShowMore && !string.IsNullOrWhiteSpace(workOrder.MaintenanceItem);
            ShouldShowDueDate = IsPortfolioEnabled && ShouldShowMore && workOrder.DueDate.HasValue;
            ShouldShowFollowUpDate = IsPortfolioEnabled && ShouldShowMore && workOrder.FollowUpDate.HasValue;
            Notes = new ObservableCollection<WorkOrderNote>(workOrder.WorkOrderNotes);
            Attachments = new ObservableCollection<WorkOrderAttachment>(workOrder.WorkOrderAttachments);
        }

        /// <summary>
        /// IsBusy covers the whole load and is reset in finally, even when the fetch fails.
        /// </summary>
        private async void GetWorkOrderData(INavigationParameters? parameters)
        {
            try
            {
                IsBusy = true;
                // Forward navigation reads the portfolio flag and the selected work order, then
                // fetches the full details using that order's WorkOrderID.
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    IsPortfolioEnabled = parameters!.GetValue<bool>("IsPortfolioEnabled");
                    WorkOrder = parameters!.GetValue<Models.WorkOrder>("WorkOrderItem");
                    WorkOrderId = WorkOrder.WorkOrderID;
                    Populate(await _workOrderService.GetWorkOrderById(WorkOrderId));
                }
                else
                {
                    // On Back navigation the details are fetched again only when FromSavingNote is
                    // set, using the id kept from the first load; any other return keeps the
                    // current data.
                    if (parameters!.GetValue<bool>("FromSavingNote"))
                        Populate(await _workOrderService.GetWorkOrderById(WorkOrderId));
                }
                // Runs after the awaited fetch, so the base class sees the navigation only once
                // the data has loaded, and it is skipped if the load throws.
                base.OnNavigatedTo(parameters);
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, this.GetExceptionSource("WorkOrdersViewModel", nameof(OnNavigatedTo)));
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task GoToNote(WorkOrderNote workOrderNote)
        {
            try
            {
                _canNavigateToNote = false;
                await NavigationService.NavigateToViewWorkOrderNotePageAsync(workOrderNote);
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, this.GetExceptionSource(nameof(WorkOrderDetailsViewModel), nameof(GoToNote)));
            }
            finally
            {
                _canNavigateToNote = true;
            }
        }

        /// <summary>
        /// The command parameter is cast to WorkOrderNote, so the binding must pass a note item.
        /// </summary>
        public Command NavigateToNoteCommand => new (
            async workOrder => await GoToNote((WorkOrderNote) workOrder),
            _ => _canNavigateToNote
        );

        public Command NavigateToAttachmentCommand => new(async item =>
            {
                try
                {
                    _canNavigateToAttachment = false;
                    var attachment = (WorkOrderAttachment)item;
                    // The text tested is FileExtension, or FileName when the extension is blank.
                    // The pattern matches any text ending in pdf in any case; for example,
                    // FileName report.PDF with an empty extension matches. On iOS such a file
                    // opens in the browser from a URL built by PdfHelper, without being downloaded
                    // here.
                    if (Regex.IsMatch(
                            string.IsNullOrWhiteSpace(attachment.FileExtension)
                                ? attachment.FileName
                                : attachment.FileExtension,
                            "(((?i)(pdf))$)", RegexOptions.IgnoreCase) && DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        await Browser.OpenAsync(PdfHelper.GetPdfUrl("WorkOrders", WorkOrderId, attachment.Id));
                        return;
                    }


                    // Other files, and PDFs on other platforms, are downloaded first. The
                    // downloaded extension is checked again, so a PDF that the list entry does not
                    // reveal, such as FileName scan with no extension, still opens in the browser
                    // on iOS.
                    var response = await _workOrderService.GetWorkOrderAttachment(WorkOrderId, attachment.Id);
                    if (!string.IsNullOrWhiteSpace(response.FileExtension) &&
                        response.FileExtension.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) &&
                        DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        await Browser.OpenAsync(PdfHelper.GetPdfUrl("WorkOrders", WorkOrderId, attachment.Id));
                    }
                    else
                    {
                        await ViewAttachment(response);
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandlingSvc.HandleException(e,this.GetExceptionSource("WorkOrderDetailsViewModel", nameof(NavigateToAttachmentCommand)));
                }
                finally
                {
                    _canNavigateToAttachment = true;
                }
            },
            _ => _canNavigateToAttachment);

        /// <summary>
        /// Each read builds a new Command. The flags are recomputed from WorkOrderDetails with
        /// null-safe access, so tapping before the details load only toggles the text and leaves
        /// every field flag false.
        /// </summary>
        public Command ShowMoreOrLessCommand
        {
            get =>
                new Command(() =>
                {
                    try
                    {
                        // ShowButtonText is set after the toggle, so it shows "less" while
                        // expanded; the text is the label for the next tap.
                        ShouldShowMore = !ShouldShowMore;
                        ShowButtonText = ShouldShowMore ? StringResources.less : StringResources.more;
                        ShouldShowVendor =
                            IsPortfolioEnabled && !String.IsNullOrWhiteSpace(WorkOrderDetails?.Vendor) &&
                            ShouldShowMore;
                        // Phone and email depend only on the expanded state and a non-blank value,
                        // not on IsPortfolioEnabled, so they can appear for any work order that
                        // has those values.
                        ShouldShowHomePhone =
                            !String.IsNullOrWhiteSpace(WorkOrderDetails?.Phone) &&
                            ShouldShowMore;
                        ShouldShowEmail =
                            !String.IsNullOrWhiteSpace(WorkOrderDetails?.EmailAddress) &&
                            ShouldShowMore;
                        ShouldShowCategory = IsPortfolioEnabled && ShouldShowMore &&
                                             !String.IsNullOrWhiteSpace(WorkOrderDetails?.CategoryName);
                        ShouldShowItem = IsPortfolioEnabled && ShouldShowMore &&
                                         !String.IsNullOrWhiteSpace(WorkOrderDetails?.MaintenanceItem);
                        ShouldShowDueDate = IsPortfolioEnabled && ShouldShowMore &&
                                            WorkOrderDetails is { DueDate: not null };
                        ShouldShowFollowUpDate = IsPortfolioEnabled && ShouldShowMore &&
                                                 WorkOrderDetails is { FollowUpDate: not null };
                        RaisePropertyChanged("ShouldShowMore");
                        RaisePropertyChanged("ShowButtonText");
                        RaisePropertyChanged("ShouldShowVendor");
                        RaisePropertyChanged("ShouldShowHomePhone");
                        RaisePropertyChanged("ShouldShowEmail");
                        RaisePropertyChanged("ShouldShowCategory");
                        RaisePropertyChanged("ShouldShowItem");
                        RaisePropertyChanged("ShouldShowDueDate");
                        RaisePropertyChanged("ShouldShowFollowUpDate");
                    }
                    catch (Exception e)
                    {
                        ExceptionHandlingSvc.HandleException(e,
                            this.GetExceptionSource("WorkOrderDetailsViewModel", "ShowMoreOrLessCommand"));
                    }
                });
        }

        /// <summary>
        /// Hands this view model and the decrypted id to the add-note page; the note is then saved
        /// through AddNote, and a return here with FromSavingNote set reloads the details.
        /// </summary>
        public Command NavigateToAddNoteCommand =>
            new (async () =>
                await NavigationService.NavigateToAddNotePageAsync(this,
                    EncryptionService.Decrypt(WorkOrderId)));
        
        public Command NavigateToAddAttachmentCommand =>
            new(async () =>
            {
                try
                {
                    // A null result means no image was obtained, and the command then does
                    // nothing.
                    var attachment = await GetImageAttachment();

                    if (attachment is { })
                    {
                        var attachmentResult =
                            await _workOrderService.AddWorkOrderAttachment(
                                EncryptionService.Decrypt(WorkOrderId),
                                attachment, true);
                        // A false upload result shows the generic error dialog and keeps the
                        // current data.
                        if (!attachmentResult)
                        {
                            await DialogService.ShowSomethingWentWrong();
                        }
                        else
                        {
                            // Fetches again using the id from the loaded details rather than
                            // WorkOrderId, and Populate collapses any expanded fields.
                            Populate(await _workOrderService.GetWorkOrderById(WorkOrderDetails!.WorkOrderID));
                        }
                    }
                }
                catch (Exception e)
                {
                    ExceptionHandlingSvc.HandleException(e, this.GetExceptionSource("WorkOrderDetailsViewModel",
                        nameof(NavigateToAddAttachmentCommand)));
                }
            });

        public Command OnInfoTapped =>
            new (() =>
            {
                // The popup binds to this view model, so it shows the same properties as the page;
                // it is pushed on the navigation of the application's current main page.
                Xamarin.CommunityToolkit.Extensions.NavigationExtensions.ShowPopup(Application.Current!.MainPage!.Navigation, new WorkOrderDetailsPopup{BindingContext = this});
            });
    }
}
