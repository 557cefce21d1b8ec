/*
 * Drives a news list and its detail view. NewsViewModel gets messages from the news service
 * through its list base class and filters them against the search text. When a message is
 * selected, it navigates to "NewsDetailsPage" and passes the message under the key "newsMessage".
 * NewsDetailsViewModel reads that same key when navigated to and turns the message text into HTML
 * for a web view, downloading it first when the text is an absolute URI. Both classes send
 * exceptions to the shared exception handler instead of letting them escape.
 */
namespace SelviRo.News.ViewModels {
    using SelviRo.Config.Services;
    using SelviRo.Core.ViewModels;
    using SelviRo.Core.Services.HttpClients;
    using SelviRo.Core;
    using SelviRo.News.Models;
    using SelviRo.News.Services;
    using SelviRo.Core.Enums;
    using SelviRo.Core.Localization;
    using System;
    using SelviRo.Core.Utility;
    using Prism.Navigation;
    using System.Collections.Generic;
    using Xamarin.Forms;
    
    
    public class NewsDetailsViewModel : ViewModelBase {
        
        private readonly IHttpClient _httpClient;
        
        private SelviRo.News.Models.NewsMessage newsMessage;
        
        private Xamarin.Forms.WebViewSource viewSource;
        
        public NewsDetailsViewModel(IHttpClient httpClient, IConfigService configService) : 
                base(configService) {
            this._httpClient = httpClient;
        }
        
        public SelviRo.News.Models.NewsMessage NewsMessage {
            get {
                return this.newsMessage;
            }
            set {
                // Skips the change notification when the same instance or an equal value is
                // assigned again, so bound views are not refreshed for nothing.
                if (Equals(this.newsMessage, value)) {
                    return;
                }
                this.newsMessage = value;
                base.OnPropertyChanged(PropertyChangedArgs.NewsMessage);
            }
        }
        
        public Xamarin.Forms.WebViewSource ViewSource {
            get {
                return this.viewSource;
            }
            // The setter is private, so the view source is only set from OnNavigatedTo.
            private set {
                if (Equals(this.viewSource, value)) {
                    return;
                }
                this.viewSource = value;
                base.OnPropertyChanged(PropertyChangedArgs.ViewSource);
            }
        }
        
        /// <summary>
        /// Because the method is async void, its caller cannot observe a failure, so every error,
        /// including a failed download, goes to the exception handler in the catch block. A null
        /// message or an empty message text leaves ViewSource unchanged.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters) {
            try {
                // This key must match the one NewsViewModel.ItemSelectedCommand uses when it
                // navigates here.
                this.NewsMessage = parameters.GetValue<SelviRo.News.Models.NewsMessage>("newsMessage");
                if (((this.NewsMessage != null) 
                            && !IsIt.NullOrEmpty(this.NewsMessage.Message))) {
                    string htmlString = this.NewsMessage.Message;
                    // A message whose whole text is an absolute address is replaced by the body of
                    // the HTTP response. Plain text such as "Office closed" is not a well-formed
                    // absolute URI, so it is shown as it is.
                    if (Uri.IsWellFormedUriString(htmlString, UriKind.Absolute)) {
                        htmlString = await (await this._httpClient.Instance.GetAsync(htmlString)).Content.ReadAsStringAsync();
                    }
                    // Text that already contains "<html" or "<!doctype html", in any letter case,
                    // is used unchanged. A fragment such as "<p>Hi</p>" is wrapped in a minimal
                    // document with a viewport meta tag so it scales to the device width.
                    this.ViewSource = new HtmlWebViewSource {
                        Html = (htmlString.ToLower().Contains("<html") || htmlString.ToLower().Contains("<!doctype html") ? htmlString : ("<!DOCTYPE html><html><head><meta name=\'viewport\' content=\'width=device-width,initial-scale=1,maximum-scale=1\' /></head><body>" 
                                    + (htmlString + "</body></html>")))};
                }
            }
            catch (Exception ex) {
                this.ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource("NewsDetailsViewModel", "OnNavigatedTo"), true, null, null, true);
            }
        }
    }
    
    public class NewsViewModel : SingleListViewModelBase<NewsMessage> {
        
        private readonly INewsService _newsService;
        
        public NewsViewModel(INewsService newsService, IConfigService configService) : 
                base(configService) {
            this._newsService = newsService;
            // Falls back to the localized page name when the config details, their News section or
            // its title is null or blank.
            this.Title = (string.IsNullOrWhiteSpace(base.ConfigService.ConfigDetails?.News?.Title) ? StringResources.NewsPage : base.ConfigService.ConfigDetails.News.Title);
        }
        
        public override HelpTextModule HelpTextModuleName {
            get {
                return HelpTextModule.NewsPage;
            }
        }
        
        public override Command ItemSelectedCommand {
            get {
                // A new Command is built each time the property is read. A null item, or an item
                // that is not a NewsMessage, is ignored.
                return new Command(async (object item) => {
                    try {
                        NewsMessage selectedNewsMessage = (item as NewsMessage);
                        if ((selectedNewsMessage != null)) {
                            await this.NavigationService.NavigateAsync("NewsDetailsPage", new NavigationParameters {
                                        {
                                            "newsMessage",
                                            selectedNewsMessage}});
                        }
                    }
                    catch (Exception ex) {
                        this.ExceptionHandlingSvc.HandleException(ex, this.GetExceptionSource("NewsViewModel", "ItemSelectedCommand"), true, null, null, true);
                    }
                });
            }
        }
        
        /// <summary>
        /// The base list class decides when this is called.
        /// </summary>
        protected override System.Threading.Tasks.Task<List<NewsMessage>> GetData() {
            return this._newsService.GetBroadcastMessages();
        }
        
        /// <summary>
        /// A null item is always excluded, and blank search text keeps every non-null item.
        /// Otherwise an item is kept if the search text appears, ignoring case, in the message, in
        /// the start or end date label (only when ShouldShowDates is true), or in the subject. For
        /// example, "meet" keeps an item whose subject is "Team Meeting" even when its message does
        /// not contain "meet".
        /// </summary>
        protected override bool FilterItem(NewsMessage model) {
            if ((model != null)) {
                if (!string.IsNullOrWhiteSpace(this.SearchText)) {
                    if ((string.IsNullOrWhiteSpace(model.Message) 
                                || !model.Message.Contains(this.SearchText, StringComparison.OrdinalIgnoreCase))) {
                        if ((!model.ShouldShowDates 
                                    || string.IsNullOrWhiteSpace(model.StartDateLabel) 
                                    || !model.StartDateLabel.Contains(this.SearchText, StringComparison.OrdinalIgnoreCase))) {
                            if ((!model.ShouldShowDates 
                                        || string.IsNullOrWhiteSpace(model.EndDateLabel) 
                                        || !model.EndDateLabel.Contains(this.SearchText, StringComparison.OrdinalIgnoreCase))) {
                                return (!string.IsNullOrWhiteSpace(model.Subject) 
                                            && model.Subject.Contains(this.SearchText, StringComparison.OrdinalIgnoreCase));
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }
    }
}
