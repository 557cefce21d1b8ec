/*
 * Base view model that page view models derive from. It receives dialog, event, navigation,
 * exception, logging and encryption services by Unity property injection, takes the config service
 * through its constructor, and exposes change-notifying properties for title, busy state and title
 * margin. Message handling follows navigation: OnNavigatedTo subscribes to IsBusyMessage so any
 * publisher can toggle IsBusy, and Destroy removes that subscription. The help button flows from
 * HelpTextModuleName through GetHelpConfig to a ConfigDetails section, which decides both
 * ShouldShowHelp and the text ShowHelp displays. Further helpers switch tabs, choose the add- or
 * switch-account page, open attachments and shorten titles on Android.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using SelviRo.Config.Models;
using SelviRo.Config.Services;
using SelviRo.Core.DTOs;
using SelviRo.Core.Enums;
using SelviRo.Core.Extensions;
using SelviRo.Core.Icons.Sources;
using SelviRo.Core.Localization;
using SelviRo.Core.Logging;
using SelviRo.Core.Models;
using SelviRo.Core.Models.Config;
using SelviRo.Core.Services;
using Prism.Mvvm;
using Prism.Navigation;
using Unity;
using Unity.Lifetime;
using System.Linq.Expressions;
using System.Reflection;
using Xamarin.Essentials;
using System.IO;

namespace SelviRo.Core.ViewModels
{
    /// <summary>
    /// Abstract: subclasses pass an IConfigService to the constructor and override the virtual
    /// hooks for help module, navigation, back button and message subscription as they need.
    /// </summary>
    public abstract class ViewModelBase : BindableBase, IViewModel
    {
        #region Attributes
        /// <summary>
        /// Token returned by EventService.Subscribe for the IsBusyMessage handler; null means not
        /// subscribed. SubscribeToMessages and UnsubscribeToMessages use it to keep at most one
        /// subscription alive. The field is public, so outside code can also read or clear it.
        /// </summary>
        public object BusyMessageToken;
        private IDialogService dialogService;
        private IEventService eventService;
        private INavigationService navigationService;
        private IExceptionHandlingService exceptionHandlingSvc;
        private ILogger logger;
        private IEncryptionService encryptionService;
        private Thickness titleMargin;
        private bool isBusy;
        private string title;
        #endregion

        #region Unity and Prism Services Properties
        /// <summary>
        /// Unity's Dependency attribute makes the container set this property after the constructor
        /// runs, so no injected service is available inside any constructor, including this class's
        /// own.
        /// </summary>
        [Unity.Dependency]
        public IDialogService DialogService
        {
            get => dialogService;
            set
            {
                // Each injected setter ignores a repeated assignment of the same instance, so no
                // change notification is raised for it.
                if (Equals(dialogService, value))
                {
                    return;
                }

                dialogService = value;
                // OnHelpTapped builds a new Command on each read; raising its name makes bindings
                // fetch the command again now that a dialog service exists to show help.
                OnPropertyChanged(nameof(OnHelpTapped));
                OnPropertyChanged(nameof(DialogService));
            }
        }

        [Unity.Dependency]
        public IEventService EventService
        {
            get => eventService;
            set
            {
                if (Equals(eventService, value))
                {
                    return;
                }

                eventService = value;
                OnPropertyChanged(nameof(EventService));
            }
        }

        [Unity.Dependency]
        public INavigationService NavigationService
        {
            get => navigationService;
            set
            {
                if (Equals(navigationService, value))
                {
                    return;
                }

                navigationService = value;
                OnPropertyChanged(nameof(NavigationService));
            }
        }

        [Unity.Dependency]
        public IExceptionHandlingService ExceptionHandlingSvc
        {
            get => exceptionHandlingSvc;
            set
            {
                if (Equals(exceptionHandlingSvc, value))
                {
                    return;
                }
                exceptionHandlingSvc = value;
                OnPropertyChanged(nameof(ExceptionHandlingSvc));
            }
        }

        [Unity.Dependency]
        public ILogger Logger
        {
            get => logger;
            set
            {
                if (Equals(logger, value))
                {
                    return;
                }
                logger = value;
                OnPropertyChanged(nameof(Logger));
            }
        }

        [Unity.Dependency]
        public IEncryptionService EncryptionService
        {
            get => encryptionService;
            set
            {
                if (Equals(encryptionService, value))
                {
                    return;
                }

                encryptionService = value;
                OnPropertyChanged(nameof(EncryptionService));
            }
        }
        #endregion

        #region Proprietes
        /// <summary>
        /// Set once by the constructor and read by ShouldShowHelp; ShowHelp resolves its own config
        /// service from the container instead.
        /// </summary>
        protected IConfigService ConfigService { get; }

        public Thickness TitleMargin
        {
            get => titleMargin;
            set
            {
                // Thickness is compared by value, so assigning an equal margin raises no
                // notification.
                if (titleMargin == value)
                {
                    return;
                }
                titleMargin = value;
                OnPropertyChanged(nameof(TitleMargin));
            }
        }

        /// <summary>
        /// Name of module's help text in config/appapi
        /// </summary>
        public virtual HelpTextModule HelpTextModuleName => HelpTextModule.None;

        /// <summary>
        /// Image source for info help button on navigation bar
        /// </summary>
        public virtual ImageSource HelpButtonImageSource => new CircleQuestionImageSource()
        {
            Color = Color.FromHex(AppCache.Resources["PrimaryMenuTextColor"].ToString()),
            Size = Device.GetNamedSize(NamedSize.Medium, typeof(ImageSource))
        };

        /// <summary>
        /// determine whether help button will be visible or not
        /// </summary>
        public bool ShouldShowHelp
        {
            get
            {
                // Visible only when a module is named, config details have loaded, the mapped
                // section exists and its ShowHelpText is true. For example,
                // HelpTextModule.Calendar with ConfigDetails.Calendar.ShowHelpText true gives
                // true, while a null ConfigDetails, a null section or ShowHelpText false gives
                // false.
                if (this.HelpTextModuleName != HelpTextModule.None)
                {
                    var configDetails = this.ConfigService.ConfigDetails;
                    return configDetails != null && this.GetHelpConfig(configDetails)?.ShowHelpText == true;
                }
                return false;
            }
        }

        /// <summary>
        /// Command is fired when help button tapped
        /// </summary>
        public virtual ICommand OnHelpTapped => new Command(this.ShowHelp);

        /// <summary>
        /// Gets or sets the value indicating whether this View should show busy indicator
        /// </summary>
        public bool IsBusy
        {
            get => this.isBusy;
            set
            {
                if (this.isBusy == value)
                {
                    return;
                }
                this.isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Title for the page
        /// </summary>
        public string Title
        {
            get => this.title;
            set
            {
                // Compared ordinally, so a title that differs only in letter case still counts as
                // a change and is raised.
                if (string.Equals(this.title, value, StringComparison.Ordinal))
                {
                    return;
                }
                title = value;
                OnPropertyChanged(nameof(this.Title));
            }
        }

        /// <summary>
        /// True if AppConfig indicate this is a franchise account
        /// </summary>
        public bool IsFranchise => AppConfig.IsFranchise;      

        /// <summary>
        /// Protected because only subclasses construct it; the config service is kept for
        /// ShouldShowHelp.
        /// </summary>
        protected ViewModelBase(IConfigService configService)
        {
            ConfigService = configService;
        }
        #endregion

        #region Methodes
        /// <summary>
        /// Cleans up page when navigation page destroyed
        /// </summary>
        public virtual void Destroy()
        {
            // Dropping the busy subscription here keeps a destroyed page from reacting to later
            // IsBusyMessage broadcasts; overrides should call this base method.
            UnsubscribeToMessages();
        }

        /// <summary>
        /// Navigated to the page
        /// </summary>
        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
            // Every arrival calls this, but the token check in SubscribeToMessages keeps repeated
            // visits from stacking handlers. An override that skips the base call leaves IsBusy
            // untouched by IsBusyMessage.
            SubscribeToMessages();
        }

        /// <summary>
        /// Navigated from the page
        /// </summary>
        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Override this method to handle custom back button pressed behavior
        /// </summary>
        public virtual Task<bool> GoBackButtonPressed() => Task.FromResult(false);

        public virtual bool SkipBaseGoBack() => false;

        /// <summary>
        /// Override to subscribe to various messages
        /// </summary>
        protected virtual void SubscribeToMessages()
        {
            // Subscribes only when no token is held, so calling this again while subscribed does
            // nothing.
            if (BusyMessageToken == null)
            {
                BusyMessageToken = EventService.Subscribe((IsBusyMessage msg) =>
                {
                    // Any IsBusyMessage published through EventService sets IsBusy here; for
                    // example, publishing new IsBusyMessage(true) turns the indicator on for every
                    // subscribed view model.
                    IsBusy = msg.IsBusy;
                });
            }
        }

        /// <summary>
        /// Override to unsubscribe from various messages
        /// </summary>
        protected virtual void UnsubscribeToMessages()
        {
            if (BusyMessageToken != null)
            {
                EventService.Unsubscribe<IsBusyMessage>(BusyMessageToken);
                // Clearing the token lets the next OnNavigatedTo subscribe again.
                BusyMessageToken = null;
            }
        }

        /// <summary>
        /// Show help text
        /// </summary>
        protected void ShowHelp()
        {
            // Nothing happens for HelpTextModule.None or when config details are null. Otherwise a
            // dialog shows the section's Title and HelpText with an OK button, but only if
            // ShowHelpText is true and HelpText has visible characters.
            if (this.HelpTextModuleName != HelpTextModule.None)
            {
                // Resolves the config service from the container at tap time rather than using the
                // injected ConfigService property.
                var configService = AppCache.AppContainer.Resolve<IConfigService>();
                if (configService?.ConfigDetails != null)
                {
                    var config = this.GetHelpConfig(configService.ConfigDetails);
                    if (config.ShowHelpText && !string.IsNullOrWhiteSpace(config.HelpText))
                    {
                        DialogService.ShowNotification(config.Title, config.HelpText, StringResources.DialogOKButton);
                    }
                }
            }
        }

        /// <summary>
        /// Go back to tab page
        /// </summary>
        protected void GoToTabPage(TabIdentifiers tab)
        {
            try
            {
                // Resolves whichever ITabbedViewModel is registered, which TabbedItemsViewModel
                // does with itself when constructed; a null result is skipped.
                var tabbedPage = AppCache.AppContainer.Resolve<ITabbedViewModel>();
                tabbedPage?.SetSelectedTab(tab);
            }
            catch (Exception ex)
            {
                // Errors, such as the container failing to resolve the tabbed view model, go to
                // the exception service instead of propagating to the caller. The source is built
                // from the tabbed page name and this method's name.
                ExceptionHandlingSvc.HandleException(exception: ex,
                                                   source: this.GetExceptionSource(PageNameConstants.NAMEOF_TABBED_ITEMS_PAGE, "GoToTabPage"));
            }
        }

        /// <summary>
        /// Raises a property change from a lambda instead of a string: RaisePropertyChanged(()
        /// =&gt; Title) extracts the member name Title and passes it to
        /// BindableBase.RaisePropertyChanged.
        /// </summary>
        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var name = GetMemberInfo(property).Name;
            base.RaisePropertyChanged(name);
        }

        private IConfigDetail GetHelpConfig(ConfigDetails configDetails)
        {
            // Maps each HelpTextModule value to the ConfigDetails section with the matching name.
            // None and any unlisted value fall to the default case and yield null, which
            // ShouldShowHelp treats as hidden.
            switch (HelpTextModuleName)
            {
                case HelpTextModule.AccountInformation:
                    return configDetails.AccountInformation;
                case HelpTextModule.ACCRequest:
                    return configDetails.ACCRequest;
                case HelpTextModule.BoardACC:
                    return configDetails.BoardACC;
                case HelpTextModule.BoardAccountsReceivable:
                    return configDetails.BoardAccountsReceivable;
                case HelpTextModule.BoardAging:
                    return configDetails.BoardAging;
                case HelpTextModule.BoardInvoiceApproval:
                    return configDetails.BoardInvoiceApproval;
                case HelpTextModule.BoardTask:
                    return configDetails.BoardTask;
                case HelpTextModule.BoardViolation:
                    return configDetails.BoardViolation;
                case HelpTextModule.BoardWorkOrder:
                    return configDetails.BoardWorkOrder;
                case HelpTextModule.Calendar:
                    return configDetails.Calendar;
                case HelpTextModule.ContactUs:
                    return configDetails.ContactUs;
                case HelpTextModule.DirectoryInfo:
                    return configDetails.DirectoryInfo;
                case HelpTextModule.Document:
                    return configDetails.Document;
                case HelpTextModule.Faq:
                    return configDetails.Faq;
                case HelpTextModule.HoastVoting:
                    return configDetails.HoastVoting;
                case HelpTextModule.HomeOwnerList:
                    return configDetails.HomeOwnerList;
                case HelpTextModule.MessageCenter:
                    return configDetails.MessageCenter;
                case HelpTextModule.MyReservation:
                    return configDetails.MyReservation;
                case HelpTextModule.News:
                    return configDetails.News;
                case HelpTextModule.OneTimePayment:
                    return configDetails.OneTimePayment;
                case HelpTextModule.PhotoGallery:
                    return configDetails.PhotoGallery;
                case HelpTextModule.PortfolioBoardTask:
                    return configDetails.PortfolioBoardTask;
                case HelpTextModule.Profile:
                    return configDetails.Profile;
                case HelpTextModule.RecurringPayment:
                    return configDetails.RecurringPayment;
                case HelpTextModule.Registration:
                    return configDetails.Registration;
                case HelpTextModule.Reservation:
                    return configDetails.Reservation;
                case HelpTextModule.ReservationCalendar:
                    return configDetails.ReservationCalendar;
                case HelpTextModule.SunnyAI:
                    return configDetails.SunnyAI;
                case HelpTextModule.Violation:
                    return configDetails.Violation;
                case HelpTextModule.WorkOrder:
                    return configDetails.WorkOrder;
                case HelpTextModule.AssessmentBalanceMessage:
                    return configDetails.AssessmentBalanceMessage;
                case HelpTextModule.CurrentBalanceMessage:
                    return configDetails.CurrentBalanceMessage;
                default:
                    break;
            }
            return null;
        }

        private MemberInfo GetMemberInfo(Expression expression)
        {
            MemberExpression member;
            // The cast assumes a lambda; a body that is neither a member access nor a conversion
            // around one fails with InvalidCastException.
            var lambda = (LambdaExpression)expression;
            // A member whose type differs from T arrives wrapped in a conversion node, for example
            // () => (object)Count, so the member is taken from the conversion's operand.
            if (lambda.Body is UnaryExpression)
            {
                member = (MemberExpression)((UnaryExpression)lambda.Body).Operand;
            }
            else
            {
                member = (MemberExpression)lambda.Body;
            }

            return member.Member;
        }

        /// <summary>
        /// Get 'AddAccountPage' if user only has associates with one account/Else will get'SwitchAccountPage'
        /// </summary>
        protected async Task<string> GetAddAccountPageName()
        {
            // Any failure while resolving services, loading accounts or reading the user is
            // handled by the exception service and falls through to the add-account page.
            try
            {
                // Both services are resolved from the container at call time; if either is null,
                // the account check is skipped.
                var accountService = AppCache.AppContainer.Resolve<IAccountService>();
                var userDataService = AppCache.AppContainer.Resolve<IUserDataService>();
                if (accountService != null && userDataService != null)
                {
                    var accounts = await accountService.GetAdditionalProperties();
                    var user = userDataService.GetUserVerificationDTO();
                    // Counts accounts other than the user's current account number. With accounts
                    // A, B and C and the user on A, two remain, so the switch page is chosen; with
                    // A and B, only one remains, giving the add page. A null account list also
                    // gives the add page.
                    return accounts != null && accounts.Count(p => p.AccountNumber != user.AccountNumber) > 1
                        ? PageNameConstants.NAMEOF_SWITCH_ACCOUNT_PAGE
                        : PageNameConstants.NAMEOF_ADD_ACCOUNT_PAGE;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandlingSvc.HandleException(exception: ex,
                                                 source: $"{PageNameConstants.NAMEOF_ADD_ACCOUNT_PAGE}");
            }
            
            // Reached when either service failed to resolve or an exception was handled.
            return PageNameConstants.NAMEOF_ADD_ACCOUNT_PAGE;//just in case
        }

        /// <summary>Whether a file of this extension is an image that the app shows itself.</summary>
        protected static bool IsImage(string fileExtension) =>
            Regex.IsMatch(fileExtension, @"(((?i)(jpe?g|png|gif|bmp))$)", RegexOptions.IgnoreCase);

        protected async Task ViewAttachment(IAttachmentOriginal attachment)
        {
            // Images open in the app's own attachment page, which receives the attachment under
            // the key "attachment".
            if (IsImage(attachment.FileExtension))
            {
                await NavigationService.NavigateAsync(PageNameConstants.NAMEOF_ATTACHMENT_PAGE, new NavigationParameters
                {
                    {"attachment", attachment}
                });
            }
            else if (Regex.IsMatch(attachment.FileExtension, @"(((?i)(xls|xlsx|rtf|rpt|txt|doc|docx|pdf|xml|mp3))$)", RegexOptions.IgnoreCase))
            {
                // Every document of one extension is written to the same temp.<extension> path in
                // the app data directory, so opening a second one overwrites the file of the
                // first.
                var localFilePath = Path.Combine(FileSystem.AppDataDirectory, $"temp.{attachment.FileExtension}");
                // Writes the attachment's bytes in full before the file is handed off.
                File.WriteAllBytes(localFilePath, attachment.Attachment);

                using (var ms = new MemoryStream())
                {
                    using (var fs = File.OpenRead(localFilePath))
                    {
                        await fs.CopyToAsync(ms);
                    }
                }
                // Hands the written file to the operating system through Xamarin.Essentials, which
                // lets the user open it in another app that can read that type.
                await Launcher.OpenAsync(new OpenFileRequest
                {
                    File = new ReadOnlyFile(Path.Combine(FileSystem.AppDataDirectory, $"temp.{attachment.FileExtension}"))
                });
            }
            else
            {
                // Extensions that match neither pattern, for example zip, only produce a
                // not-supported notification.
                await DialogService.ShowNotification(StringResources.AttachmentNotSupported, StringResources.DialogOKButton);
            }
        }

        /// <summary>
        /// Titles pass through unchanged on every platform except Android, where long ones are cut
        /// and end in an ellipsis.
        /// </summary>
        protected string GetPageTitle(string title)
        {
            //down sized tt as per iOS on Android devices
            if (DeviceInfo.Platform != DevicePlatform.Android)
            {
                return title;
            }

            if (DeviceInfo.Idiom == DeviceIdiom.Phone)
            {
                // Phones narrower than 1440 pixels allow 16 characters and wider ones 18. On a
                // 1080-wide phone, "Maintenance Requests" (20 characters) becomes "Maintenance
                // Requ...".
                var titleLenght = DeviceDisplay.MainDisplayInfo.Width < 1440 ? 16 : 18;
                if (!string.IsNullOrWhiteSpace(title) && title.Length > titleLenght)
                {
                    return title.Substring(0, titleLenght) + "...";
                }
            }
            else if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
            {
                // Tablets allow 71 characters. Null or whitespace titles, and titles on idioms
                // other than phone and tablet, are returned as given.
                if (!string.IsNullOrWhiteSpace(title) && title.Length > 71)
                {
                    return title.Substring(0, 71) + "...";
                }
            }
            return title;
        }

        /// <summary>
        /// Virtual so subclasses can change how exception sources are named; by default it
        /// delegates to the static ExceptionHandlingService.GetExceptionSource.
        /// </summary>
        protected virtual string GetExceptionSource(string className, string methodName)
        {
            return ExceptionHandlingService.GetExceptionSource(className, methodName);
        }
        #endregion
    }
}
