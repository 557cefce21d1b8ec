/*
 * Drives a chat page. Arriving on the page shows the configured greeting, creates a new GUID
 * session id and asks the bot service to open that session, and leaving the page ends it. Sending
 * takes the current Input, adds it to the chat as a user entry, awaits the service's answer for
 * the same session id and adds that as a response, raising RequestScrollToBottom after each
 * addition. SessionId is the state that ties Init, AskQuestion and EndChat together, so
 * OnNavigatedTo has to run before sends or EndChat have a session to refer to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SelviRo.AIBot.Models;
using SelviRo.AIBot.Services;
using SelviRo.Config.Models;
using SelviRo.Config.Services;
using SelviRo.Core.Enums;
using SelviRo.Core.Icons.Sources;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ViewModels;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace SelviRo.AIBot.ViewModels
{
    public class AIBotViewModel : ViewModelBase
    {
        private readonly ISpeechRecognition _speechRecognition;
        private ObservableCollection<ChatMessage> _chatMessages = new ObservableCollection<ChatMessage>();

        private string _input;
        private string _sessionId;
        private bool _isWaitingResponse;
        private readonly IAIBotService _aiBotService;

        public AIBotViewModel(IConfigService configService, IAIBotService aiBotService, ISpeechRecognition speechRecognition) : base(configService)
        {
            Config = ConfigService.ConfigDetails.SunnyAI;
            _aiBotService = aiBotService;
            Title = Config.Title;
            _speechRecognition = speechRecognition;
        }

        /// <summary>
        /// Raised with the message just added, which is always the last item in ChatMessages, so
        /// the view can scroll to it.
        /// </summary>
        public event EventHandler<ScrollToBottomEventArgs> RequestScrollToBottom;

        /// <summary>
        /// Returns the service task without awaiting it, so the caller handles any exception, as
        /// OnNavigatedFrom does; it sends whatever SessionId is current, which is null if
        /// OnNavigatedTo has not run.
        /// </summary>
        public Task EndChat()
        {

            return _aiBotService.EndChat(new SessionRequest()
            {
                Session = SessionId
            });
        }

        public override void Destroy()
        {
            try
            {
                // The message is sent before base cleanup, and a failure in either step goes to
                // the exception handler instead of escaping Destroy.
                MessagingCenter.Send(this, "EXIT_AI_BOT_PAGE");
                base.Destroy();
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AIBotViewModel), nameof(Destroy)), true, null, null, true);
            }
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.AIBotViewModel;

        public override ImageSource HelpButtonImageSource
        {
            get
            {
                // A new image source is built on every read, coloured from the
                // PrimaryMenuTextColor resource parsed as a hex string.
                var source = new CircleExclamationImageSource();
                source.Color = Color.FromHex(AppCache.Resources["PrimaryMenuTextColor"].ToString());
                source.Size = Device.GetNamedSize(NamedSize.Medium, typeof(ImageSource));
                return source;
            }
        }

        public override ICommand OnHelpTapped => new Command(ShowChatInfo);

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Replacing the collection instead of clearing it raises the ChatMessages
            // notification, so the view rebinds to a list that holds only the greeting.
            ChatMessages = new ObservableCollection<ChatMessage>(new List<ChatMessage>()
            {
                new ChatMessage()
                {
                    Sender = Config.Title, Message = Config.Greeting, IsResponse = true
                }
            });

            // Each visit gets a new id, and Init, AskQuestion and EndChat all send it for the rest
            // of the visit.
            SessionId = Guid.NewGuid().ToString();


            try
            {
                IsBusy = true;
                //start chat session
                var result = await _aiBotService.Init(new SessionRequest() { Session = SessionId});
                // A null Init result becomes an exception so it reaches the same handler as a
                // service error, and e.Message is passed on as the text to show.
                if (result == null)
                {
                    throw
                        new Exception("I'm experiencing some trouble chatting.  Please try again later or contact your system administrator.");

                }
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, nameof(AIBotViewModel),
                    true, null, e.Message, true);
            }
            finally
            {
                // Busy is cleared in finally, so the indicator stops whether Init succeeds,
                // returns null or throws.
                IsBusy = false;
            }
            base.OnNavigatedTo(parameters);
        }

        public override async void OnNavigatedFrom(INavigationParameters parameters)
        {
            // Ends the session before the base handler runs; any exception from EndChat is handled
            // here so it does not escape this async void method.
            try
            {
                await EndChat();
            }
            catch (Exception e)
            {
                ExceptionHandlingSvc.HandleException(e, GetExceptionSource(nameof(AIBotViewModel), nameof(OnNavigatedFrom)), true, null, null, true);
            }
            base.OnNavigatedFrom(parameters);
        }


        public ObservableCollection<ChatMessage> ChatMessages
        {
            get => _chatMessages;

            set
            {
                // Equals on collections compares references here, so assigning the same instance
                // raises no notification.
                if(Equals(_chatMessages, value))
                    return;

                _chatMessages = value;
                OnPropertyChanged(nameof(ChatMessages));
            }
           
        }

        public string Input
        {
            get => _input;
            set
            {
                if (string.Equals(_input, value, StringComparison.Ordinal))
                    return;

                _input = value;
                // SendMessageCommand builds a new Command on each read, so announcing it makes the
                // view fetch a command whose CanExecute sees the new Input.
                OnPropertyChanged(nameof(SendMessageCommand));
                OnPropertyChanged(nameof(Input));
            }
        }


        private SunnyAiConfig Config { get; }

        private string SessionId
        {
            get => _sessionId;
            set
            {
                if (string.Equals(_sessionId, value, StringComparison.Ordinal))
                    return;

                _sessionId = value;
                OnPropertyChanged(nameof(SessionId));
            }
        }

        public bool IsWaitingResponse
        {
            get => _isWaitingResponse;
            set
            {
                if (_isWaitingResponse == value)
                    return;

                _isWaitingResponse = value;
                OnPropertyChanged(nameof(IsWaitingResponse));
            }
        }

        /// <summary>
        /// Enabled only when Input has non-whitespace text, for example "  " disables it and " hi"
        /// enables it.
        /// </summary>
        public Command SendMessageCommand => new Command(SendMessage, () => !string.IsNullOrWhiteSpace(Input));


        private static string GetInitials()
        {
            var user = AppCache.CurrentUser;
            // default for string is null, which interpolation renders as empty, so "  mary " and
            // "smith" give "MS" and a blank last name gives "M".
            var firstInitial = !string.IsNullOrWhiteSpace(user.FirstName) ? user.FirstName.Trim().Substring(0, 1).ToUpper() : default;
            var lastInitial = !string.IsNullOrWhiteSpace(user.LastName) ? user.LastName.Trim().Substring(0, 1).ToUpper() : default;

            return $"{firstInitial}{lastInitial}";
        }

        private void ShowChatInfo(object obj)
        {
            DialogService.ShowNotification("Important!", Config.HelpText, StringResources.DialogOKButton, null);
        }

       

        private void SendMessage()
        {

           // Runs on the main thread because it changes the bound collection; the returned task is
           // not awaited, so SendMessage returns at once.
           Device.InvokeOnMainThreadAsync(async () =>
           {
               try
               {
                   // Input is checked again because it may have changed between the command's
                   // CanExecute check and this callback running.
                   if ((Input != null) && (!(Input.Trim() == string.Empty)))
                   {
                       // The text is copied before Input is cleared, which empties the entry box
                       // and disables the command while the answer is pending.
                       var message = Input;
                       Input = null;
                       ChatMessages.Add(new ChatMessage()
                       {
                           Sender = GetInitials(),
                           Message = message,
                           IsResponse = false
                       });
                       RequestScrollToBottom?.Invoke(this, new ScrollToBottomEventArgs(ChatMessages[ChatMessages.Count - 1]));

                       // IsWaitingResponse is true only around the awaited AskQuestion call, which
                       // sends the same session id that Init opened.
                       IsWaitingResponse = true;
                       var result = await _aiBotService.AskQuestion(new ChatRequest()
                       {
                           Question = message,
                           Session = SessionId,
                       });
                       IsWaitingResponse = false;
                       ChatMessages.Add(new ChatMessage()
                       {
                           Sender = Config.Title,
                           Message = result == null ? "Hmm, something is not quite right.  Please try again later or contact your administrator." : result.Answer,
                           IsResponse = true
                       });

                       RequestScrollToBottom?.Invoke(this, new ScrollToBottomEventArgs(ChatMessages[ChatMessages.Count - 1]));

                   }
               }
               catch (Exception e)
               {
                   ExceptionHandlingSvc.HandleException(e, nameof(SendMessage), true, null, null, true);
               }
           });
        }
    }
}
