/*
 * Loads one message through the message center service when the page is navigated to, and exposes
 * it with its attachments for binding. OnNavigatedTo has to run first: it reads the request and
 * the inbox flag from the navigation parameters, fetches the message, and copies its attachments
 * into an observable collection. The attachment commands fetch file content by the attachment's
 * encrypted property id and its image id. They then open the file with the base ViewAttachment, or
 * pass an image to the attachment viewer page. The reply command hands the loaded Message to the
 * reply page, and every command sends its exceptions to the shared exception handler.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core.DTOs;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.MessageCenter.Models;
using SelviRo.MessageCenter.Services;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.MessageCenter.ViewModels
{
    /// <summary>
    /// One message opened from the inbox or the sent list, with its attachments; a received
    /// message can be replied to.
    /// </summary>
    public class MessageDetailsViewModel : ViewModelBase, IMessageDetailsViewModel
    {
        /// <summary>
        /// Used both to load the message and to fetch each attachment's content.
        /// </summary>
        private readonly IMessageCenterService _messagesService;
        private MessageResponseDto _message;
        /// <summary>
        /// Starts as an empty collection, so HasAttachments is false and bindings never see null
        /// before a message is loaded.
        /// </summary>
        private ObservableCollection<AttachmentsDto> _attachments = new ObservableCollection<AttachmentsDto>();
        private bool _showReplyButton;
        private bool _showAttachments;

        public MessageDetailsViewModel(IMessageCenterService messagesService, IConfigService configService) : base(configService)
        {
            _messagesService = messagesService;
            Title = StringResources.Message;
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.MessageCenter;

        public MessageResponseDto Message
        {
            get => _message;
            set
            {
                // Equals compares the instances here, so setting the same object again raises no
                // notification, while any different instance does.
                if (Equals(_message, value))
                {
                    return;
                }

                _message = value;
                // IsReceivedWithMessageItems is built from Message, so its change is raised
                // together with Message's own.
                OnPropertyChanged(nameof(IsReceivedWithMessageItems));
                OnPropertyChanged(nameof(Message));
            }
        }

        public ObservableCollection<AttachmentsDto> Attachments
        {
            get => _attachments;
            set
            {
                if (Equals(_attachments, value))
                {
                    return;
                }

                _attachments = value;
                // HasAttachments depends only on this collection, so replacing the collection must
                // re-raise it.
                OnPropertyChanged(nameof(HasAttachments));
                OnPropertyChanged(nameof(Attachments));
            }
        }

        /// <summary>
        /// Null and empty both give false; for example, a message whose attachment list is null is
        /// loaded as an empty collection and gives false.
        /// </summary>
        public bool HasAttachments => Attachments != null && Attachments.Any();

        /// <summary>
        /// The attachment list is shown only after the attachments button is tapped.
        /// </summary>
        public bool ShowAttachments
        {
            get => _showAttachments;
            set
            {
                if (_showAttachments == value)
                {
                    return;
                }

                _showAttachments = value;
                OnPropertyChanged(nameof(ShowAttachments));
            }
        }

        /// <summary>
        /// True for a message opened from the inbox: only a received message is answered.
        /// </summary>
        public bool ShowReplyButton
        {
            get => _showReplyButton;
            set
            {
                if (_showReplyButton == value)
                {
                    return;
                }

                _showReplyButton = value;
                // ShowReplyButton is the other half of IsReceivedWithMessageItems, so that
                // property is raised again here too.
                OnPropertyChanged(nameof(IsReceivedWithMessageItems));
                OnPropertyChanged(nameof(ShowReplyButton));
            }
        }

        /// <summary>
        /// A new tuple is created on each read, pairing the reply flag with the message so that a
        /// single binding gets both values.
        /// </summary>
        public Tuple<bool, MessageResponseDto> IsReceivedWithMessageItems => Tuple.Create(ShowReplyButton, Message);

        /// <summary>
        /// A new Command is created each time the property is read; it toggles the flag, so a
        /// second tap hides the list again.
        /// </summary>
        public Command ShowAttachmentsCommand => new Command(() =>
        {
            ShowAttachments = !ShowAttachments;
        });

        /// <summary>
        /// Opens the attachment the way the app opens every attachment: images on the attachment
        /// page, documents in the phone's viewer.
        /// </summary>
        public Command ViewAttachmentCommand => new Command(async item =>
        {
            try
            {
                // Any item that is not an AttachmentsDto is ignored without error.
                if (item is AttachmentsDto attachment)
                {
                    // The content must be fetched from the service before it can be opened, since
                    // the list item holds only the ids.
                    await ViewAttachment(await GetAttachmentContent(attachment));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MessageDetailsViewModel), nameof(ViewAttachmentCommand)), true);
            }
        });

        /// <summary>
        /// Fetches the attachment's content and shows an image in the attachment viewer; any other
        /// file opens as ViewAttachmentCommand opens it.
        /// </summary>
        public Command NavigateToAttachmentCommand => new Command(async item =>
        {
            try
            {
                if (item is AttachmentsDto attachment)
                {
                    var content = await GetAttachmentContent(attachment);
                    // A null extension is replaced by an empty string, so IsImage never receives
                    // null.
                    if (!IsImage(content.FileExtension ?? string.Empty))
                    {
                        await ViewAttachment(content);
                        return;
                    }

                    // The fetched bytes are copied onto the list item itself, so the viewer page
                    // gets the same object, now with its content filled in.
                    attachment.Attachment = content.Attachment;
                    await NavigationService.NavigateAsync("AttachmentViewerPage", new NavigationParameters
                    {
                        { NavigationParameterTypes.AttachmentInfo.GetDescription(), attachment }
                    });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MessageDetailsViewModel), nameof(NavigateToAttachmentCommand)), true);
            }
        });

        public Command ReplyMessage => new Command(async () =>
        {
            try
            {
                // Passes the Message currently loaded on this page as the parameter object for the
                // reply page.
                await NavigationService.NavigateAsync("MessageCenterReplyPage", new NavigationParameters
                {
                    { NavigationParameterTypes.ParameterObject.GetDescription(), Message }
                });
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MessageDetailsViewModel), nameof(ReplyMessage)), true);
            }
        });

        /// <summary>
        /// The message center passes the message to open and whether it comes from the inbox. Coming
        /// back from a reply or an attachment keeps the message shown.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // The base handler runs before any parameter check, so it runs even when no
                // message request was passed.
                base.OnNavigatedTo(parameters);
                // Returning here leaves Message and Attachments as they were. Because the return
                // is inside the try block, the finally block still runs and sets IsBusy to false.
                if (parameters == null || !parameters.TryGetValue(NavigationParameterTypes.MessageDetail.GetDescription(), out MessageDetailsRequestDto request))
                {
                    return;
                }

                // When the flag is missing, ShowReplyButton keeps its previous value, which is
                // false on the first visit.
                if (parameters.TryGetValue(NavigationParameterTypes.ShowReceivedText.GetDescription(), out bool isReceived))
                {
                    ShowReplyButton = isReceived;
                }

                IsBusy = true;
                // IsBusy is set before the awaited fetch, and the finally block clears it even if
                // the fetch throws.
                Message = await _messagesService.GetMessage(request);
                // A null message or a null attachment list yields an empty collection, and
                // assigning a new collection re-raises HasAttachments.
                Attachments = new ObservableCollection<AttachmentsDto>(Message?.Attachments ?? Enumerable.Empty<AttachmentsDto>());
                // A blank or missing subject leaves the title set in the constructor in place.
                if (!string.IsNullOrWhiteSpace(Message?.Subject))
                {
                    Title = Message.Subject;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MessageDetailsViewModel), nameof(OnNavigatedTo)), true);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// The service expects the property id encrypted, as the app keeps it.
        /// </summary>
        private Task<GetMessageAttachmentDetailsModel> GetAttachmentContent(AttachmentsDto attachment)
        {
            // The property id is encrypted before it is sent, while the image id is sent as plain
            // text; both ids are sent as strings.
            return _messagesService.GetMessageAttachment(EncryptionService.Encrypt(attachment.PropertyID.ToString()), attachment.ImageID.ToString());
        }
    }
}
