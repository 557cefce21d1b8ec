/*
 * Loads the user's received and sent messages and an unread count from the message service,
 * exposes them for binding, and routes taps to the compose or details page. Both OnNavigatedTo and
 * RefreshCommand run PopulateMessageLists. It replaces each collection with a new one, so the
 * setters raise change notices for the list and its emptiness flag. The app badge is updated on
 * the main thread, and only when the inbox count is above zero.
 */
using Badge.Plugin;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Enums;
using SelviRo.Core.Localization;
using SelviRo.Core.Models;
using SelviRo.Core.Utility;
using SelviRo.Core.ViewModels;
using SelviRo.MessageCenter.Models;
using SelviRo.MessageCenter.Services;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SelviRo.MessageCenter.ViewModels
{
    public class MessageCenterViewModel : ViewModelBase
    {
        private readonly IMessageCenterService _messagesService;
        private int _selectedList;
        private bool _isRefreshing;
        private MessagesCountResponseModel _badgeMessageCount;
        private ObservableCollection<MessageDto> _inboxMessages;
        private ObservableCollection<MessageDto> _outboxMessages;

        public MessageCenterViewModel(IMessageCenterService messagesService, IConfigService configService) : base(configService)
        {
            _messagesService = messagesService;
            // Falls back to the localized page name when the configured title is null, empty or
            // whitespace; the null-conditional chain also covers a missing ConfigDetails or
            // MessageCenter section.
            Title = string.IsNullOrWhiteSpace(ConfigService.ConfigDetails?.MessageCenter?.Title) ? StringResources.MessageCenterPage : ConfigService.ConfigDetails.MessageCenter.Title;
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                // IsBusy is cleared in the finally block, so the busy indicator is released even
                // if loading throws.
                TaskWrapper.Run(async () =>
                {
                    try
                    {
                        IsBusy = true;
                        await PopulateMessageLists();
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });

                base.OnNavigatedTo(parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MessageCenterViewModel), nameof(OnNavigatedTo)), true);
            }
        }

        public override HelpTextModule HelpTextModuleName => HelpTextModule.MessageCenter;

        public int SelectedList
        {
            get => _selectedList;
            set
            {
                // The equality guard skips redundant change notifications when a binding writes
                // back the same tab index.
                if (_selectedList == value)
                    return;
                _selectedList = value;
                OnPropertyChanged(nameof(SelectedList));
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                if (_isRefreshing == value)
                    return;
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        private MessagesCountResponseModel BadgeMessageCount
        {
            get => _badgeMessageCount;
            set
            {
                // The static Equals also handles a null current value, as before the first load.
                if (Equals(_badgeMessageCount, value))
                    return;
                _badgeMessageCount = value;
                OnPropertyChanged(nameof(BadgeMessageCount));
            }
        }
        public ObservableCollection<MessageDto> InboxMessages
        {
            get => _inboxMessages;
            set
            {
                if (Equals(_inboxMessages, value))
                    return;
                _inboxMessages = value;
                // InboxIsEmpty is computed and has no setter of its own, so raising it here is how
                // bindings learn it changed. Each reload assigns a new collection, so this fires
                // on every refresh.
                OnPropertyChanged(nameof(InboxIsEmpty));
                OnPropertyChanged(nameof(InboxMessages));
            }
        }

        public ObservableCollection<MessageDto> OutboxMessages
        {
            get => _outboxMessages;
            set
            {
                if (Equals(_outboxMessages, value))
                    return;
                _outboxMessages = value;
                OnPropertyChanged(nameof(OutboxIsEmpty));
                OnPropertyChanged(nameof(OutboxMessages));
            }
        }

        /// <summary>
        /// A null collection counts as empty, so the empty state shows before the first load
        /// completes.
        /// </summary>
        public bool InboxIsEmpty => InboxMessages == null || !InboxMessages.Any();

        public bool OutboxIsEmpty => OutboxMessages == null || !OutboxMessages.Any();

        public Command NewMessageCommand
        {
            get
            {
                // The getter builds a new Command each time it is read.
                return new Command(async () => { await NavigationService.NavigateAsync("MessageCenterComposePage"); });
            }
        }

        public Command NavigateToMessage
        {
            get
            {
                return new Command(async (message) =>
                {
                    // Parameters that are not a MessageDto are ignored rather than navigated.
                    if (message is MessageDto mssg)
                        await ShowMessage(mssg);
                });
            }
        }

        public Command NavigateToSentMessage
        {
            get
            {
                return new Command(async (message) =>
                {
                    // Sent items are opened with isRead set to true, unlike inbox items, which use
                    // the default of false.
                    await ShowMessage(message as MessageDto, true);
                });
            }
        }

        public Command RefreshCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The flag drives the refresh indicator. It is still reset after a failed load
                    // because PopulateMessageLists catches its own exceptions.
                    IsRefreshing = true;
                    await PopulateMessageLists();
                    IsRefreshing = false;
                });
            }
        }

        private async Task PopulateMessageLists()
        {
            try
            {
                // The inbox and sent fetches are awaited one after the other. An exception in the
                // inbox fetch skips the sent list and the badge update.
                var inboxMessages = await _messagesService.GetInboxMessages();
                InboxMessages = new ObservableCollection<MessageDto>(inboxMessages);

                var outboxMessages = await _messagesService.GetOutboxMessages();
                OutboxMessages = new ObservableCollection<MessageDto>(outboxMessages);
                // A null count result is replaced with an empty model, so InboxCount can be read
                // below without a null check.
                if (await _messagesService.GetMessageCount() != null)
                {
                    var msgBadge = await _messagesService.GetMessageCount();
                    BadgeMessageCount = msgBadge;
                }
                else
                {
                    BadgeMessageCount = new MessagesCountResponseModel();
                }
                var badgeCountMsg = BadgeMessageCount.InboxCount;
                // A count of zero or less leaves the existing badge as it is. For example, an
                // InboxCount of 3 sets the badge to 3. The badge call is marshalled to the main
                // thread because this code runs after awaits.
                if (badgeCountMsg > 0)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CrossBadge.Current.SetBadge(badgeCountMsg);
                    });
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MessageCenterViewModel), nameof(PopulateMessageLists)), true);
            }
        }

        private async Task ShowMessage(MessageDto message, bool isRead = false)
        {
            try
            {
                // The details page receives a MessageDetailsRequestDto (id as a string, plus
                // recipient) under the BackButtonText key. It also receives whether tab 0 is
                // selected under the Title key, and the IsRead flag.
                var navParams = new NavigationParameters { { NavigationParameterTypes.BackButtonText.GetDescription(), new MessageDetailsRequestDto { MessageID = message.MessageID.ToString(), To = message.To } },
                { NavigationParameterTypes.Title.GetDescription(), SelectedList == 0 },
                { "IsRead", isRead } };

                await NavigationService.NavigateAsync("MessageDetailsPage", navParams);
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(ex, GetExceptionSource(nameof(MessageCenterViewModel), nameof(ShowMessage)), true);
            }
        }
    }
}
