/*
 * Backs a violation detail page. On forward navigation it reads an encrypted violation id from the
 * navigation parameters and keeps it in ViolationID, which is what the violations service calls
 * receive. It also keeps the decrypted form in Vioid, which is used for the add-note page. It then
 * loads the violation's date, status, description, attachments and notes into bindable properties.
 * Coming back with a "FromSavingNote" flag reloads the same violation. Commands open a note, open
 * the add-note page, open or fetch an attachment, or add an image attachment and reload. The
 * loader is async void, so every caller starts a reload without waiting for it.
 */
using SelviRo.Core.Extensions;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using SelviRo.Violations.Models;
using SelviRo.Violations.Services;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using SelviRo.Core;
using SelviRo.Config.Services;
namespace SelviRo.Violations.ViewModels
{
    /// <summary>
    /// Also implements IAddNote, so the add-note page can save through this view model. It receives
    /// this instance together with Vioid when NavigateToAddNoteCommand runs.
    /// </summary>
    public class ViolationDetailsViewModel : AttachmentViewModelBase, IAddNote
    {
        private readonly IEncryptionService _encryptionService;
        private readonly IViolationsService _violationService;

        /// <summary>
        /// Reported as the CanExecute result of NavigateToAttachmentCommand. It is false while an
        /// attachment is being opened and is restored in that command's finally block, so it
        /// returns to true even when opening fails.
        /// </summary>
        private bool _canNavigateToAttachment = true;
        #region Fields
        GridLength listViewHeight, attachmentListViewHeight;
        ViolationListModel _violationsdata;
        bool isTabNotEditableViolationsComment = true;
        string violationID;
        string vioid;
        string violationDetailPageTitle;
        Thickness pageTitleMargin;
        string dateToShow;
        string status;
        string description;
        string descriptionToShow;
        ObservableCollection<ViolationAttachmentResponse> attachments = new ObservableCollection<ViolationAttachmentResponse>();
        #endregion
        public ViolationDetailsViewModel(IEncryptionService encryptionService,
            IViolationsService violationsService,
            IPhotoService photoService,
            IConfigService configService)
            :base(photoService, configService)
        {
            _encryptionService = encryptionService;
            _violationService = violationsService;

        }
        /// <summary>
        /// Saves a note through the violations service. The integer parent id is sent as a string,
        /// and only the Saved flag of the service result is returned to the caller.
        /// </summary>
        public async Task<bool> AddNote(string note, int parentId)
        {
            var result = await _violationService.AddViolationComment(parentId.ToString(), note);
            return result.Saved;
        }
        #region Navigation
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                IsBusy = true;
                // Back navigation skips reading the id, so ViolationID keeps the value from the
                // first forward visit and is reused for the reload below.
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                {
                    // The encrypted id is decrypted before ViolationID is set. Both forms are
                    // therefore in place by the time the load starts.
                    var encryptedID = parameters.GetValue<string>("ViolationId");
                    Vioid = _encryptionService.Decrypt(encryptedID);
                    ViolationID = encryptedID;
                    GetViolationDetailsById(ViolationID);
                }
                else
                {
                    // With Prism, a missing key yields false here, so ordinary back navigation
                    // does not reload the page.
                    var result = parameters.GetValue<bool>("FromSavingNote");
                    if (result)
                    {
                        // The reload is queued on the main thread rather than run inline. Its
                        // property updates therefore happen on the UI thread.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            GetViolationDetailsById(ViolationID);
                        });
                    }
                }
                // The load above is not awaited. IsBusy is cleared once the load has been started,
                // usually before its data arrives.
                base.OnNavigatedTo(parameters);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // Any failure, such as a decryption error, is reported and the busy flag is still
                // cleared.
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(ViolationDetailsViewModel), nameof(OnNavigatedTo)));
                IsBusy = false;
            }
        }
        #endregion
        #region PropertyChangeMethod
        /// <summary>
        /// Like the other properties below, the setter returns early when the value is equal, so
        /// bindings are only notified of real changes.
        /// </summary>
        public GridLength ListViewHeight
        {
            set
            {
                if (EqualityComparer<GridLength>.Default.Equals(listViewHeight, value))
                    return;
                listViewHeight = value;
                OnPropertyChanged();
            }
            get
            {
                return listViewHeight;
            }
        }
        public GridLength AttachmentListViewHeight
        {
            set
            {
                if (EqualityComparer<GridLength>.Default.Equals(attachmentListViewHeight, value))
                    return;
                attachmentListViewHeight = value;
                OnPropertyChanged();
            }
            get
            {
                return attachmentListViewHeight;
            }
        }
        public ViolationListModel violationsdata
        {
            set
            {
                if (object.Equals(_violationsdata, value))
                    return;
                _violationsdata = value;
                OnPropertyChanged();
            }
            get
            {
                return _violationsdata;
            }
        }

        public bool IsTabNotEditableViolationsComment
        {
            get => isTabNotEditableViolationsComment;
            set
            {
                if (isTabNotEditableViolationsComment == value)
                {
                    return;
                }

                isTabNotEditableViolationsComment = value;
                OnPropertyChanged();
            }
        }

        public string ViolationID
        {
            get => violationID;
            set
            {
                if (string.Equals(violationID, value, StringComparison.Ordinal))
                {
                    return;
                }

                violationID = value;
                // Also raises a change for OnShowViolationNote, so bindings re-read that command
                // after the id changes. The command stamps ViolationID onto each note it opens.
                OnPropertyChanged(nameof(OnShowViolationNote));
                OnPropertyChanged();
            }
        }
        public string Vioid
        {
            get => vioid;
            set
            {
                if (string.Equals(vioid, value, StringComparison.Ordinal))
                {
                    return;
                }
                vioid = value;
                OnPropertyChanged();
            }
        }
        public string ViolationDetailPageTitle
        {
            get => violationDetailPageTitle;
            set
            {
                if (string.Equals(violationDetailPageTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                violationDetailPageTitle = value;
                OnPropertyChanged();
            }
        }

        public Thickness PageTitleMargin
        {
            get => pageTitleMargin;
            set
            {
                if (pageTitleMargin == value)
                {
                    return;
                }

                pageTitleMargin = value;
                OnPropertyChanged();
            }
        }

        public string DateToShow
        {
            get => dateToShow;
            // Only the loader sets this. Its private setter keeps the value in step with the last
            // service response.
            private set
            {
                if (string.Equals(dateToShow, value, StringComparison.Ordinal))
                {
                    return;
                }

                dateToShow = value;
                OnPropertyChanged();
            }
        }

        public string Status
        {
            get => status;
            private set
            {
                if (string.Equals(status, value, StringComparison.Ordinal))
                {
                    return;
                }

                status = value;
                OnPropertyChanged();
            }
        }

        public string Description
        {
            get => description;
            private set
            {
                if (string.Equals(description, value, StringComparison.Ordinal))
                {
                    return;
                }

                description = value;
                OnPropertyChanged();
            }
        }
        public string DescriptionToShow
        {
            get => descriptionToShow;
            private set
            {
                if (string.Equals(descriptionToShow, value, StringComparison.Ordinal))
                {
                    return;
                }

                descriptionToShow = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// The loader replaces this with a new collection on each reload. The reference check
        /// therefore always passes and the view rebinds to the new list.
        /// </summary>
        public ObservableCollection<ViolationAttachmentResponse> Attachments
        {
            get => attachments;
            set
            {
                if (object.Equals(attachments, value))
                {
                    return;
                }

                attachments = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts empty so bindings have a non-null list before the first load finishes.
        /// </summary>
        ObservableCollection<ViolationsNoteResponse> notes = new ObservableCollection<ViolationsNoteResponse>();
        public ObservableCollection<ViolationsNoteResponse> Notes
        {
            get => notes;
            set
            {
                if (object.Equals(notes, value))
                {
                    return;
                }

                notes = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// A new Command is built on every read of this property. Items that are not
        /// ViolationsNoteResponse are ignored without error.
        /// </summary>
        public Command OnShowViolationNote =>
            new Command((object item) =>
            {
                try
                {
                    ViolationsNoteResponse _violationnotedata = item as ViolationsNoteResponse;
                    if (_violationnotedata != null)
                    {
                        // The note receives the encrypted ViolationID before it is handed to
                        // ViolationViewNotePage as the "ViolationNote" parameter.
                        _violationnotedata.ViolationID = ViolationID;

                        MainThread.BeginInvokeOnMainThread(async () => await NavigationService.NavigateAsync("ViolationViewNotePage", new NavigationParameters { { "ViolationNote", _violationnotedata } }));

                    }


                }
                catch (Exception ex)
                {
                    ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(ViolationDetailsViewModel), nameof(OnShowViolationNote)));
                }
            });
        public Command NavigateToAddNoteCommand => new Command(async () =>
        {
            // Passes the decrypted Vioid, not ViolationID, together with this view model as the
            // IAddNote target.
            await NavigationService.NavigateToAddNotePageAsync(this, Vioid);
        });
        /// <summary>
        /// Each execution runs from the start even if another is still running.
        /// </summary>
        public Command NavigateToAttachmentCommand => new(async (item) =>
        {
            try
            {
                _canNavigateToAttachment = false;
                var attachment = (ViolationAttachmentResponse)item;

                // The file name is used when the extension is blank. For example, an empty
                // extension with FileName "report.PDF" still matches the pdf pattern. If both
                // values are null, IsMatch throws and the catch below reports it.
                var type = string.IsNullOrWhiteSpace(attachment.FileExtension) ? attachment.FileName : attachment.FileExtension;
                // PDFs on iOS go straight to the browser through PdfHelper, without downloading
                // the attachment through the service.
                if (Regex.IsMatch(type, @"(((?i)(pdf))$)", RegexOptions.IgnoreCase)
                    && DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await Browser.OpenAsync(PdfHelper.GetPdfUrl("Violations", ViolationID, attachment.Id));
                    return;
                }

                // Non-PDF items, and all items on platforms other than iOS, are fetched through
                // the service using the encrypted ViolationID.
                var attachmentResult = await _violationService.GetViolationAttachment(ViolationID, attachment.Id);
                // A second iOS PDF check uses the fetched result's extension. This catches PDFs
                // that the list item's extension and file name did not reveal.
                if (!string.IsNullOrWhiteSpace(attachmentResult.FileExtension) &&
                    attachmentResult.FileExtension.EndsWith("pdf", StringComparison.OrdinalIgnoreCase) &&
                     DeviceInfo.Platform == DevicePlatform.iOS)

                {
                    await Browser.OpenAsync(PdfHelper.GetPdfUrl("Violations", ViolationID, attachment.Id));
                    return;
                }
                // Everything that is not sent to the browser is shown through the base class's
                // ViewAttachment.
                await ViewAttachment(attachmentResult);

            }
            catch (Exception ex)
            {

                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(ViolationDetailsViewModel), nameof(NavigateToAttachmentCommand)));
            }
            finally
            {
                _canNavigateToAttachment = true;

            }
        }, (x) => _canNavigateToAttachment);

        /// <summary>
        /// GetImageAttachment comes from the base class. A null result means nothing was chosen,
        /// and the command then does nothing.
        /// </summary>
        public Command NavigateToAddAttachmentCommand => new Command(async () =>
        {
            try
            {
                var attachmentModel = await GetImageAttachment();
                if (attachmentModel != null)
                {
                    // Uploads against the encrypted ViolationID. A false result shows the generic
                    // error dialog and skips the reload, so the page keeps its current list.
                    var updated = await _violationService.AddViolationAttachment(ViolationID, attachmentModel, true);
                    if (!updated)
                    {
                        await DialogService.ShowSomethingWentWrong();
                        return;
                    }
                    // Reloads after a successful upload so the new attachment appears in
                    // Attachments.
                    GetViolationDetailsById(ViolationID);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(ViolationDetailsViewModel), nameof(NavigateToAddAttachmentCommand)));
            }
        });

        #endregion
        #region Methods
        /// <summary>
        /// Because this is async void, callers cannot await it or observe its errors. Every
        /// exception is caught and reported here instead, and the properties then keep their
        /// earlier values.
        /// </summary>
        private async void GetViolationDetailsById(string violationId)
        {
            try
            {

                var data = await _violationService.GetViolationDetailByID(violationId);
                DateToShow = data.DateToShow;
                Status = data.Status;
                Description = data.Description;
                DescriptionToShow = data.DescriptionToShow;
                // The response flag is inverted, so a comment that the response marks as not
                // editable gives false here.
                IsTabNotEditableViolationsComment = !data.IsNotEditableViolationsComment;
                var listviolationdetail = data;
                //Attachment binding
                Attachments = new ObservableCollection<ViolationAttachmentResponse>(data.ListViolationAttachmentResponse);

                //Notes binding
                Notes = new ObservableCollection<ViolationsNoteResponse>(data.ListViolationsNoteResponse);

                // Both the title and its margin are derived from the violation's description.
                ViolationDetailPageTitle = GetPageTitle(listviolationdetail?.Description);
                PageTitleMargin = GetPageTitleMargin(listviolationdetail?.Description);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource(nameof(ViolationDetailsViewModel), nameof(GetViolationDetailsById)));
            }
        }
        /// <summary>
        /// Returns a zero margin only on Android tablets when the title is longer than 71
        /// characters and TitleMargin.Left is -40. For example, an 80-character description with
        /// that margin gives Thickness(0,0,0,0), while a 71-character one keeps TitleMargin.
        /// </summary>
        private Thickness GetPageTitleMargin(string title)
        {
            if (DeviceInfo.Platform == DevicePlatform.Android &&
                    DeviceInfo.Idiom == DeviceIdiom.Tablet &&
                    !string.IsNullOrWhiteSpace(title) &&
                    title.Length > 71)
            {
                // A left margin other than -40 is kept unchanged even for long titles on tablets.
                if (TitleMargin.Left == -40)
                {
                    return new Thickness(0, 0, 0, 0);
                }
            }

            return TitleMargin;
        }
        #endregion
    }
}
