/*
 * View model that shows one custom-content item, passed in as a navigation parameter, inside a
 * WebView. The first navigation reads the item and picks a path. Inline PublishedContent is
 * rendered directly as HTML. Otherwise a link is resolved: links containing
 * MainMenuViewModel.CustomContentApi are downloaded and rendered with script and style tags
 * inserted, and any other link opens in the external browser. RenderCustomContent normalizes the
 * HTML and wraps bare fragments in a full document before it becomes an HtmlWebViewSource.
 */
using Prism.Navigation;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using SelviRo.Core.ViewModels;
using SelviRo.Config.Services;
using SelviRo.Core;
using SelviRo.Core.Extensions;
using SelviRo.Core.Logging;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Services.HttpClients;
using SelviRo.Core.Utility;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SelviRo.Common.ViewModels.CustomContent
{
    public class CustomContentDetailsViewModel : ViewModelBase
    {
        /// <summary>
        /// These three tag constants are inserted before "&lt;/head&gt;" only for pages downloaded
        /// from a CustomContentApi link.
        /// </summary>
        private const string JQueryScriptTag = "<script src=\"https://ajax.googleapis.com/ajax/libs/jquery/1.10.2/jquery.min.js\"></script><script src=\"https://ajax.googleapis.com/ajax/libs/jquery/1.6.2/jquery.min.js\"></script>";
        private const string JQueryUiLinkTag = "<link rel=\"stylesheet\" href=\"https://ajax.googleapis.com/ajax/libs/jqueryui/1.18.11/themes/smoothness/jquery-ui.css\">";
        private const string JQueryUiScriptTag = "<script src=\"https://ajax.googleapis.com/ajax/libs/jqueryui/1.18.11/jquery-ui.min.js\"></script>";
        private readonly IHttpClient _httpClient;
        /// <summary>
        /// Set after the first navigation, so returning to the page does not reload or re-render
        /// the content.
        /// </summary>
        private bool _initialized;
        private WebViewSource _webViewSource;
        private string _customContentPageTitle;

        public CustomContentDetailsViewModel(IHttpClient httpClient, IConfigService configService)
            : base(configService)
        {
            _httpClient = httpClient;
        }

        public WebViewSource WebViewSource
        {
            get => _webViewSource;
            private set
            {
                if (Equals(_webViewSource, value))
                {
                    return;
                }

                _webViewSource = value;
                OnPropertyChanged(ViewModelPropertyNames.WebViewSource);
            }
        }

        public string CustomContentPageTitle
        {
            get => _customContentPageTitle;
            private set
            {
                if (string.Equals(_customContentPageTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _customContentPageTitle = value;
                OnPropertyChanged(ViewModelPropertyNames.CustomContentPageTitle);
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            try
            {
                IsBusy = true;
                
                if (!_initialized)
                {
                    // The content item is read from the navigation parameters only on this first
                    // visit.
                    WSCCTDocumentsMobileAppListModel customContent = parameters.GetData<WSCCTDocumentsMobileAppListModel>();
                    // This method is async void, so the call returns at its first incomplete
                    // await; _initialized and IsBusy are then set without waiting for the content.
                    GetCustomContentDataByDocumentId(customContent);
                    _initialized = true;
                }

                base.OnNavigatedTo(parameters);
                IsBusy = false;
            }
            catch (Exception exception)
            {
                ExceptionHandlingSvc.HandleException(exception, source: nameof(CustomContentDetailsViewModel) + "." + nameof(OnNavigatedTo), showMessage: true);
                IsBusy = false;
            }
        }

        private async void GetCustomContentDataByDocumentId(WSCCTDocumentsMobileAppListModel customContent)
        {
            try
            {
                // Inline PublishedContent wins and is rendered without the inserted tags; only an
                // item with empty content goes down the link path.
                if (IsIt.NullOrEmpty(customContent.PublishedContent))
                {
                    WebViewSource = await ProcessUrlContent(customContent);
                }
                else
                {
                    WebViewSource = RenderCustomContent(customContent.PublishedContent);
                }

                // The title is set after the source, and only when loading the content did not
                // throw.
                CustomContentPageTitle = GetPageTitle(customContent.DocumentName);
            }
            catch (Exception exception)
            {
                // An async void method cannot pass exceptions to its caller, so failures from
                // either path are reported here.
                ExceptionHandlingSvc.HandleException(exception, source: GetExceptionSource(nameof(CustomContentDetailsViewModel), nameof(GetCustomContentDataByDocumentId)), showMessage: true);
            }
        }

        private async Task<WebViewSource> ProcessUrlContent(WSCCTDocumentsMobileAppListModel customContent)
        {
            WebViewSource webViewSource = default;
            // ExternalLink is preferred, and ExternalContentLink is used when it is null or empty.
            string url = IsIt.NullOrEmpty(customContent.ExternalLink) ? customContent.ExternalContentLink : customContent.ExternalLink;
            if (!url.StartsWith("http"))
            {
                url = "https://" + url;
            }
            // A link that is still not a well-formed absolute URI returns null, and nothing is
            // opened.
            if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                // Case-insensitive substring match against CustomContentApi decides between
                // rendering in the app and opening the external browser.
                if (url.ToLower().Contains(MainMenuViewModel.CustomContentApi.ToLower()))
                {
                    webViewSource = await RenderCustomContentByUrl(url);
                }
                else
                {
                    // The page opens outside the app, and the returned null is assigned to
                    // WebViewSource.
                    await Browser.OpenAsync(url, new BrowserLaunchOptions
                    {
                        Flags = BrowserLaunchFlags.LaunchAdjacent,
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        TitleMode = BrowserTitleMode.Show,
                    });
                }
            }
            return webViewSource;
        }

        private async Task<WebViewSource> RenderCustomContentByUrl(string url)
        {
            // Repeats the caller's checks, so a direct call with any other URL gets a
            // UriFormatException instead of a download.
            if (Uri.IsWellFormedUriString(url, UriKind.Absolute) && url.ToLower().Contains(MainMenuViewModel.CustomContentApi.ToLower()))
            {
                // The downloaded body is rendered with the script and style tags inserted.
                return RenderCustomContent(await _httpClient.Instance.GetStringAsync(url), true);
            }
            throw new UriFormatException("Invalid absolute URI: " + url);
        }

        private static WebViewSource RenderCustomContent(string html, bool injectJQuery = false)
        {
            // A blank inline or downloaded body throws, and the exception is reported by
            // GetCustomContentDataByDocumentId.
            if (string.IsNullOrWhiteSpace(html))
            {
                throw new ArgumentNullException(nameof(html), "html cannot be null, empty or whitespace.");
            }

            // Only CRLF pairs are removed, so lone "\n" characters remain in the HTML.
            html = html.Replace("\r\n", string.Empty).Trim();
            if (injectJQuery && html.ToLower().Contains("</head>"))
            {
                html = html.Replace("</head>", $@"{JQueryScriptTag}{JQueryUiLinkTag}{JQueryUiScriptTag}</head>");
            }

            // A fragment with no html or doctype tag, such as "<p>Hi</p>", is wrapped in a full
            // document with a device-width viewport meta tag.
            if (!html.ToLower().Contains("<html") && !html.ToLower().Contains("<!doctype html"))
            {
                html = $"<!DOCTYPE html><html><head><meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=1' /></head><body>{html}</body></html>";
            }

            return new HtmlWebViewSource
            {
                Html = html
            };
        }
    }
}
