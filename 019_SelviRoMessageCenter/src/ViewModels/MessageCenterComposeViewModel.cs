/*
 * Backs the screen for writing a new message or a reply. It keeps a draft SendMessageDto, checks
 * the subject and body to enable sending, and collects image or file attachments as base64
 * entries. OnNavigatedTo must run first, because it creates the draft and decides reply mode from
 * the navigation parameters. Sending posts the message through the message center service and then
 * uploads each attachment using the note and message IDs from the response. The page closes only
 * once every upload succeeds. Cancelling or going back asks for confirmation when the draft holds
 * anything that would be lost.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SelviRo.Config.Services;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.MessageCenter.Models;
using SelviRo.MessageCenter.Services;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Forms;

namespace SelviRo.MessageCenter.ViewModels
{
    public class MessageCenterComposeViewModel : ViewModelBase
    {
        private readonly IMessageCenterService _messagesService;
        private readonly IPhotoService _photoService;

        /// <summary>
        /// The body length must fall between MinLength and MessageMaxLength, both inclusive; see
        /// the MessageBody setter.
        /// </summary>
        private const int MessageMaxLength = 4000;
        private const int MinLength = 3;
        
        public bool IsCompositionPage { get; } = true;

        /// <summary>
        /// Set to true only in OnNavigatedTo when a message to reply to is passed in; nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool _isReply;
        public bool IsNewMessage => !IsReply;
        public bool IsReply
        {
            get => _isReply;
            private set
            {
                if (_isReply == value)
                {
                    return;
                }

                _isReply = value;
                // IsNewMessage is computed from this field, so it must be notified here as well.
                OnPropertyChanged(nameof(IsNewMessage));
                OnPropertyChanged(nameof(IsReply));
            }
        }

        /// <summary>
        /// Starts as an empty collection; Destroy sets it to null, and OnNavigatedTo creates a new
        /// one if it finds it null.
        /// </summary>
        private ObservableCollection<SendMessageAttachmentDto> _attachments = new ObservableCollection<SendMessageAttachmentDto>();
        public ObservableCollection<SendMessageAttachmentDto> Attachments
        {
            get => _attachments;
            set
            {
                if (Equals(_attachments, value))
                {
                    return;
                }
                
                _attachments = value;
                // HasAttachments depends on the collection instance, so bindings are refreshed
                // when a different collection is assigned; the methods that add or remove items
                // announce changes to the contents separately.
                OnPropertyChanged(nameof(HasAttachments));
                OnPropertyChanged(nameof(Attachments));
            }
        }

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


        private bool _showAttachments;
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
                OnPropertyChanged(nameof(ShowAttachmentsCommand));
                OnPropertyChanged(nameof(ShowAttachments));
            }
        }

        private SendMessageDto _message;
        public SendMessageDto Message
        {
            get => _message;
            set
            {
                if (Equals(_message, value))
                {
                    return;
                }

                _message = value;
                // Subject, MessageBody and SendIsEnabled all read through Message, so replacing
                // the draft must refresh them too.
                OnPropertyChanged(nameof(Subject));
                OnPropertyChanged(nameof(SendIsEnabled));
                OnPropertyChanged(nameof(MessageBody));
                OnPropertyChanged(nameof(Message));
            }
        }

        /// <summary>
        /// The message's subject
        /// </summary>
        public string Subject
        {
            // Returns null while no draft exists; the setter, though, writes into Message directly
            // and so needs OnNavigatedTo to have created it.
            get => Message?.Subject;
            set
            {
                if (string.Equals(Subject, value))
                {
                    return;
                }
                Message.Subject = value;
                OnPropertyChanged(nameof(SendIsEnabled));
                OnPropertyChanged(nameof(Subject));
            }
        }

        /// <summary>
        /// Starts false and is changed only by the MessageBody setter, so sending stays disabled
        /// until a body has been typed.
        /// </summary>
        private bool _validateMessageBody;
        public bool validateMessageBody
        {
            get => _validateMessageBody;
            set
            {
                if (_validateMessageBody == value)
                {
                    return;
                }

                _validateMessageBody = value;
                OnPropertyChanged(nameof(SendIsEnabled));
                OnPropertyChanged(nameof(validateMessageBody));
            }
        }
        /// <summary>
        /// Starts dark gray; the MessageBody setter switches it to red for an invalid body and to
        /// dark green for a valid one.
        /// </summary>
        private Color _boxBackgroundColor = Color.DarkGray;
        public Color BoxBackgroundColor
        {
            get => _boxBackgroundColor;
            set
            {
                if (_boxBackgroundColor == value)
                {
                    return;
                }

                _boxBackgroundColor = value;
                OnPropertyChanged(nameof(BoxBackgroundColor));
            }
        }
        /// <summary>
        /// The message's body
        /// </summary>
        public string MessageBody
        {
            get => Message?.Message;
            set
            {
                if (string.Equals(MessageBody, value))
                {
                    return;
                }
                // The new text is stored before it is checked, so an invalid body is kept in the
                // draft; only the color and the validity flag reflect the result.
                Message.Message = value;

                // Example: "Hi" (2 characters) is below MinLength and turns the color red; "Hello"
                // (5) passes; a 4001-character body exceeds MessageMaxLength and fails.
                if (string.IsNullOrEmpty(Message.Message) || Message.Message.Length < MinLength || Message.Message.Length > MessageMaxLength)
                {
                    BoxBackgroundColor = Color.Red;
                    validateMessageBody = false;
                }
                else
                {
                    BoxBackgroundColor = Color.DarkGreen;
                    validateMessageBody = true;
                }
                OnPropertyChanged(nameof(SendIsEnabled));
                OnPropertyChanged(nameof(MessageBody));
            }
        }

        /// <summary>
        /// Command to send the message
        /// </summary>
        public Command SendMessageCommand => new Command(async () => await SendMessage());

        /// <summary>
        /// Command to cancel the message
        /// </summary>
        public Command CancelCommand => new Command(async () => await Cancel());

        /// <summary>
        /// Command to get attachment
        /// </summary>
        public Command GetImageCommand => new Command(async () => await GetImage());
        
        
        /// <summary>
        /// Command to confirm deletion of attachment
        /// </summary>
        public Command ConfirmDeleteAttachmentCommand => new Command(async attachment => await ConfirmDeleteAttachment((SendMessageAttachmentDto)attachment));

        /// <summary>
        /// True if both subject and body are filled in and the body is valid
        /// </summary>
        public bool SendIsEnabled
        {
            get
            {
                // Subject and body must both be non-empty, and the body must have passed the
                // length check; a body of three spaces counts as non-empty and valid here.
                return !string.IsNullOrEmpty(Subject) && !string.IsNullOrEmpty(MessageBody) && validateMessageBody;
            }
        }
        
        /// <summary>
        /// Routes the back action through Cancel, so the same confirmation applies and the result
        /// tells the caller whether the page was left.
        /// </summary>
        public override async Task<bool> GoBackButtonPressed()
        {
            return await Cancel();
        }

        public override bool SkipBaseGoBack()
        {
            return true;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // The base handler runs before the draft is created, and every arrival replaces
                // any earlier draft with an empty SendMessageDto.
                base.OnNavigatedTo(parameters);
                Message = new SendMessageDto();

                // A MessageResponseDto under the ParameterObject key marks a reply: its subject is
                // copied, NoteID is reset to 0, and its MessageID is stored as text in
                // OriginalMessageId.
                if (parameters != null && parameters.TryGetValue(NavigationParameterTypes.ParameterObject.GetDescription(), out MessageResponseDto originalMessage))
                {
                    IsReply = true;
                    Subject = originalMessage.Subject;
                    Message.NoteID = 0;
                    Message.OriginalMessageId = originalMessage.MessageID.ToString();

                }

                // Needed after Destroy, which sets Attachments to null; otherwise the existing
                // collection and its items are kept.
                if (Attachments == null)
                {
                    Attachments = new ObservableCollection<SendMessageAttachmentDto>();
                }

            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MessageCenterComposeViewModel), nameof(OnNavigatedTo)));
            }
        }

        public MessageCenterComposeViewModel(
            IMessageCenterService messagesService,
            IPhotoService photoService,
                IConfigService configService) : base(configService)
        {
            _messagesService = messagesService;
            _photoService = photoService;
        }

        #region ViewModel Lifecycle Functions

        public override void Destroy()
        {
            // Clearing Attachments raises property changes so bound views drop the list; the photo
            // service is cleaned up before the base teardown runs.
            Attachments = null;
            _photoService.CleanUp();
            base.Destroy();
        }

        #endregion

        public async Task GetImage()
        {
            try
            {
                // The order of these options matters because the result is matched by index below:
                // 0 calls GetImageStreamAsync, 1 calls TakePhotoAsync and 2 calls GetFileAsync.
                var options = new string[]
                {
                    StringResources.Gallery,
                    StringResources.TakeAPhoto,
                    StringResources.Browse
                };
                var action = await DialogService.ShowActionSheet(StringResources.AddAttachment, options, StringResources.Cancel, null);
            

                // Cancel, or any other result, matches no option, so no source is opened, but the
                // bytes are still read below.
                if (action == options[0])
                {
                    await _photoService.GetImageStreamAsync();
                }
                else if (action == options[1])
                {
                    await _photoService.TakePhotoAsync();
                }
                else if (action == options[2])
                {
                    await _photoService.GetFileAsync();
                }
                
                // Reads whatever file the photo service currently holds; null means nothing is
                // added and no message is shown.
                var imageBytes = await _photoService.GetBytesFromPath();
                if (imageBytes != null)
                {
                    // The photo service decides the size limit; accepted bytes are stored as
                    // base64 together with their byte count.
                    if (_photoService.FileSizeIsAllowed(imageBytes.Length))
                    {
                        string imageStr = Convert.ToBase64String(imageBytes);
                        CreateAttachmentMetaData(imageStr, imageBytes.Length);
                    }
                    else
                    {
                        await DialogService.ShowNotification(StringResources.Alert,
                            StringResources.FileSizeTooLarge,
                            StringResources.DialogOKButton, null);
                    }
                }
                // Runs after every attempt, whether it was accepted or rejected, but is skipped
                // when an exception is thrown above.
                _photoService.CleanUp();
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,GetExceptionSource(nameof(MessageCenterComposeViewModel), nameof(GetImage)));
            }
        }

        private async Task SendMessage()
        {
            try
            {
                SendMessageResponseDto metaData;
                // Replies and new messages use different service calls but share the same response
                // handling.
                if (IsReply)
                {
                    metaData = await _messagesService.ReplyToMessage(Message);
                }
                else
                {
                    metaData = await _messagesService.SendMessage(Message);
                }

                if (_messagesService.GetIfRequestWasSuccessful(metaData))
                {
                    // Attachments are uploaded only after the message itself succeeds, because
                    // each one is stamped with the NoteID and MessageID from its response.
                    var sendAttachments = await SendAttachments(metaData);
                    // On an attachment failure SendAttachments has already shown an alert, so
                    // nothing more is shown here and the page stays open.
                    if (sendAttachments)
                    {
                        await DialogService.ShowNotification(
                            StringResources.DialogSuccess,
                            StringResources.MessageSuccessful,
                            StringResources.DialogOKButton, null);
                        await NavigationService.GoBackAsync();
                    }
                }
                else
                {
                    await DialogService.ShowNotification(
                        StringResources.Alert, StringResources.MessageUnsuccessful,
                        StringResources.DialogOKButton, null);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,GetExceptionSource(nameof(MessageCenterComposeViewModel), "ex"));
            }
        }

        private async Task<bool> Cancel()
        {
            try
            {
                // Defaults to leaving without asking when the draft holds nothing worth keeping.
                bool cancelMessage = true;
                // In a reply the subject is prefilled from the original, so the subject alone does
                // not trigger the prompt; any body text or any attachment always does.
                if ((!IsReply && !string.IsNullOrEmpty(Message.Subject)) || !string.IsNullOrEmpty(Message.Message) || Attachments.Any())
                {
                    cancelMessage = await DialogService.ShowMessage(
                        StringResources.Alert, StringResources.ConfirmCancelMessage,
                        StringResources.DialogYes, StringResources.DialogNo, null);
                }

                if (cancelMessage)
                {
                    await NavigationService.GoBackAsync();
                }

                return cancelMessage;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,GetExceptionSource(nameof(MessageCenterComposeViewModel), "Cancel"));
                // Treated as not leaving, so the caller does not assume navigation happened.
                return false;
            }
        }

        /// <summary>
        /// Removes the item only after the user confirms; removing an item that is not in the
        /// collection changes nothing.
        /// </summary>
        private async Task ConfirmDeleteAttachment(SendMessageAttachmentDto attachment)
        {
            try
            {
                var confirmDelete = await DialogService.ShowMessage(StringResources.ConfirmDeleteAttachmentTitle,
                    StringResources.ConfirmDeleteAttachmentMessage,
                    StringResources.DialogYes, StringResources.DialogNo, null);

                if (confirmDelete)
                {
                    Attachments.Remove(attachment);
                    // Changing the collection's contents bypasses the Attachments setter, so
                    // HasAttachments must be announced by hand.
                    RaisePropertyChanged("HasAttachments");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,GetExceptionSource(nameof(MessageCenterComposeViewModel), nameof(ConfirmDeleteAttachment)));
            }
        }

        private async Task<bool> SendAttachments(SendMessageResponseDto metaData)
        {
            try
            {
                // Having no attachments counts as success, so SendMessage can finish normally.
                if (Attachments == null || !Attachments.Any())
                {
                    return true;
                }

                // If NoteID does not parse as an integer, the loop is skipped and the method still
                // returns true.
                if (int.TryParse(metaData.NoteID, out int noteId))
                {
                    // Uploads run one at a time in list order and stop at the first failure; items
                    // sent before the failure are not undone.
                    foreach (var attachment in Attachments)
                    {
                        attachment.NoteID = noteId;
                        attachment.MessageID = metaData.MessageID;
                        
                        var response = await _messagesService.SendAttachment(attachment);
                        if (!_messagesService.GetIfRequestWasSuccessful(response))
                        {
                            await DialogService.ShowNotification(
                                StringResources.Alert, StringResources.MessageUnsuccessful,
                                StringResources.DialogOKButton, null);
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,GetExceptionSource(nameof(MessageCenterComposeViewModel), nameof(SendAttachments)));
                return false;
            }
        }

        /// <summary>
        /// Wraps base64 content in an attachment entry with a generated file name, the size in
        /// bytes and a text form from ToKBString, then adds it to Attachments.
        /// </summary>
        private void CreateAttachmentMetaData(string image, int fileSize)
        {
            try
            {
                var attachment = new SendMessageAttachmentDto()
                {
                    AttachmentToBase64String = image,
                    FileName = _photoService.GenerateFileName(),
                    FileSize = fileSize,
                    FileSizeText = fileSize.ToKBString()
                };
                Attachments.Add(attachment);
                // For the same reason as in ConfirmDeleteAttachment: adding to the collection does
                // not pass through the Attachments setter.
                RaisePropertyChanged("HasAttachments");
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex,GetExceptionSource(nameof(MessageCenterComposeViewModel), nameof(CreateAttachmentMetaData)));
            }
        }
    }
}
