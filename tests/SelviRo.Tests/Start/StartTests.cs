/*
 * Drives the app from its first screen through sign-in, the main menu and the account, contact and
 * ledger pages. Each step is checked on the screen dump, on AppCache, on resolved services and on
 * the store's tables. A test either resets to the signed-out start or signs in and opens the Menu
 * tab. All tests share one app in the "app" collection, so the franchise test restores the
 * settings environment variable. The validation rules at the end are checked directly, without
 * driving any page.
 */
using Newtonsoft.Json.Linq;
using Prism.Navigation;
using SelviRo.AppCustomization.Services;
using SelviRo.Common.Models.Ledger;
using SelviRo.Common.Services;
using SelviRo.Common.Services.Ledger;
using SelviRo.Common.ViewModels.Account;
using SelviRo.Common.ViewModels.CustomContent;
using SelviRo.Common.Views.Account;
using SelviRo.Core;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.Validation;
using SelviRo.Core.ViewModels;
using Unity;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xunit;

namespace SelviRo.Tests.Start;

/// <summary>The start, sign-in, the main menu and the common screens, as the phone shows them.</summary>
[Collection("app")]
public class StartTests
{
    private readonly AppFixture _app;

    public StartTests(AppFixture app)
    {
        _app = app;
    }

    private T Resolve<T>() => AppCache.AppContainer.Resolve<T>();

    /// <summary>
    /// Returns what the action wrote to the console. Console.Out is swapped only for the call and
    /// restored in finally, so a failing action can't leave output captured. The link tests look
    /// for the opened address in this text.
    /// </summary>
    private string Browsed(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Signs in and opens the Menu tab (the first tab opens after sign-in).</summary>
    private async Task SignInToMenuAsync(string email, string password)
    {
        await _app.SignInAsync(email, password);
        _app.Tap("Menu");
    }

    /// <summary>
    /// Calls the menu view model's navigation for a page named directly, and discards the task it
    /// returns inside Run.
    /// </summary>
    private void OpenInMenuTab(string page) =>
        _app.Run(() => _ = _app.ViewModel<MainMenuViewModel>().NavigateToPage(page));

    [Fact]
    public async Task The_start_loads_the_branding_from_the_server_and_reaches_it_at_SELVIRO_API_URL()
    {
        await _app.ResetAsync();

        // The no-auth URL comes from SELVIRO_API_URL, and the color resource comes from the
        // branding that was loaded.
        Assert.Equal(Environment.GetEnvironmentVariable("SELVIRO_API_URL"), AppConfig.NoAuthUrl);
        Assert.Equal("#2C8686", _app.Run(() => Application.Current.Resources["PrimaryMenuColor"].ToString()));
        Assert.Equal("2.4", AppCache.ApiVersion);
    }

    [Fact]
    public async Task After_sign_in_the_menu_tab_shows_the_resident_and_the_builders_items_in_their_sections()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");

        var screen = _app.Screen();
        Assert.Contains("*Menu*", screen);
        Assert.Contains("Jane Owner", screen);
        Assert.Contains("== Additional Info ==", screen);
        Assert.Contains("== Sign Off ==", screen);
        foreach (var item in new[] { "Contact Us", "Contact Info", "Content Hub", "Pool Rules", "About App", "Logout" })
        {
            Assert.Contains(item, screen);
        }
        // This owner has a single login, so the menu offers no account switch.
        Assert.DoesNotContain("Switch Account", screen);
    }

    [Fact]
    public async Task Menu_items_open_their_pages_in_the_menu_tab_and_custom_content_shows_its_html()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");

        _app.Tap("Contact Us");
        Assert.Contains("[ContactUsPage]", _app.Screen());
        _app.Back();

        _app.Tap("Pool Rules");
        // The cast fails unless the page's source is inline HTML.
        var html = (HtmlWebViewSource)_app.ViewModel<CustomContentDetailsViewModel>().WebViewSource;
        Assert.Contains("The pool is open", html.Html);
        _app.Back();

        _app.Tap("Architectural Guidelines");
        html = (HtmlWebViewSource)_app.ViewModel<CustomContentDetailsViewModel>().WebViewSource;
        Assert.Contains("Fences may be up to 6 ft", html.Html);
    }

    [Fact]
    public async Task Logout_asks_first_and_then_returns_to_the_login_page()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");

        _app.Tap("Logout");
        // Answering No keeps the menu showing; only Yes signs out.
        _app.Answer("No");
        Assert.Contains("[MainMenuPage]", _app.Screen());

        _app.Tap("Logout");
        _app.Answer("Yes");
        Assert.Contains("[LoginPage]", _app.Screen());
        // Signing out clears the cached menu.
        Assert.Null(AppCache.MenuItems);
    }

    [Fact]
    public async Task About_shows_the_version_and_opens_the_privacy_policy_and_terms()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");

        _app.Tap("About App");
        Assert.Contains("About Selviro Communities", _app.Screen());
        Assert.Contains("App Version: ", _app.Screen());

        Assert.Contains("/MobileAPI/legal/privacy", Browsed(() => _app.Tap("Privacy Policy")));
        Assert.Contains("/MobileAPI/legal/terms", Browsed(() => _app.Tap("Terms and Conditions")));
    }

    [Fact]
    public async Task The_help_button_shows_the_modules_help_text()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Contact Us");

        _app.Tap("Help");

        Assert.Contains("Help for Contact Us", _app.Screen());
    }

    [Fact]
    public async Task Sign_in_subscribes_the_device_to_push_when_the_message_center_is_on()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");

        // Sign-in stores exactly one subscription, for login 101, with a host device token.
        var subscription = Assert.Single(_app.Store.Table("pushsubscriptions"));
        Assert.StartsWith("host-push-", (string)subscription["DeviceToken"]);
        Assert.Equal(101, (int)subscription["WebLoginID"]);
    }

    [Fact]
    public async Task A_failure_on_a_page_is_shown_and_reported_to_the_servers_log()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");
        // the linked page of the item comes back empty, which the page can't render
        _app.Store.Table("customcontent").Single(c => (string)c["DocumentTitle"] == "Holiday Lights")["LinkedContent"] = null;

        // Settle waits for the page's work, so both the alert and the log row exist before the
        // asserts.
        _app.Tap("Holiday Lights");
        await _app.Settle();

        Assert.Contains("alert:", _app.Screen());
        Assert.Contains(_app.Store.Table("exceptionlog"), e => ((string)e["Source"]).Contains(nameof(CustomContentDetailsViewModel)));
    }

    [Fact]
    public async Task Onboarding_pages_through_its_slides_and_skip_leads_to_login()
    {
        await _app.ResetAsync();
        // Clearing the flag and reloading resources lets onboarding run again. The leading slash
        // navigates absolutely and replaces the page stack.
        AppCache.IsOnBoardingShown = false;
        await Resolve<IAppCustomizationService>().PopulateAppResources();
        var navigation = (INavigationService)_app.App.Container.Resolve(typeof(INavigationService));
        await navigation.NavigateAsync("/OnBoardingPage");
        await _app.Settle();
        Assert.Contains("Everything about your community", _app.Screen());

        _app.Tap("Next");
        Assert.Contains("DASHBOARD | Your dashboard shows balances", _app.Screen());
        _app.Tap("Previous");
        Assert.Contains("WELCOME TO", _app.Screen());

        _app.Tap("Skip");
        Assert.Contains("[LoginPage]", _app.Screen());
        Assert.True(AppCache.IsOnBoardingShown);
    }

    [Fact]
    public async Task Login_shows_its_own_message_for_a_wrong_password_and_for_a_disabled_tenant()
    {
        await _app.ResetAsync();
        _app.Type("Email", "jane.owner@example.com");
        _app.Type("Password", "Wrong#1");
        _app.Tap("Sign In");
        Assert.Contains("The email address or password is incorrect.", _app.Screen());
        _app.Answer("OK");

        _app.Type("Email", "tom.tenant@example.com");
        _app.Type("Password", "Tenant#2026");
        _app.Tap("Sign In");
        // The tenant message is read from the titles and messages of the open dialogs, joined one
        // per line.
        var dialogs = string.Join("\n", _app.Run(() => _app.Phone.Dialogs.Open().Select(d => d.Title + ": " + d.Message).ToList()));
        Assert.Contains("Tenant Sign In Disabled: Your association has turned off sign-in for tenants", dialogs);
        Assert.Contains("[LoginPage]", _app.Screen());
    }

    [Fact]
    public async Task Remember_me_keeps_the_email_and_biometrics_sign_in_again_after_logout()
    {
        await _app.ResetAsync();
        _app.Type("Email", "jane.owner@example.com");
        _app.Type("Password", "Maple#2026");
        _app.Toggle("RememberMeSwitch");
        _app.Toggle("BiometricsSwitch");
        _app.Tap("Sign In");
        _app.Answer("Yes");
        _app.Answer("ok");
        _app.Tap("Menu");
        Assert.Contains("[MainMenuPage]", _app.Screen());

        _app.Tap("Logout");
        _app.Answer("Yes");
        // After logout the login page still holds the remembered email.
        Assert.Contains("[jane.owner@example.com]", _app.Screen());

        _app.Tap("Confirm your identity");
        _app.Answer("ok");
        Assert.Contains("tabs:", _app.Screen());
    }

    [Fact]
    public async Task The_version_check_offers_the_store_only_when_it_lists_a_newer_version()
    {
        await _app.ResetAsync();
        var dialogs = Resolve<IDialogService>();

        // A store listing the installed version raises no alert. A higher version offers the
        // store, and answering No closes the offer.
        _app.Run(() => _ = new AppStoreVersionChecker(new ListedVersion(Xamarin.Essentials.VersionTracking.CurrentVersion), dialogs).CheckVersion());
        Assert.DoesNotContain("alert:", _app.Screen());

        _app.Run(() => _ = new AppStoreVersionChecker(new ListedVersion("99.0"), dialogs).CheckVersion());
        Assert.Contains("Version 99.0 is in the store", _app.Screen());
        _app.Answer("No");
    }

    /// <summary>
    /// An app store that reports a fixed version and opens nothing.
    /// </summary>
    private sealed class ListedVersion : IAppStore
    {
        private readonly string _version;
        public ListedVersion(string version) => _version = version;
        public Task<string> GetLatestVersionNumber() => Task.FromResult(_version);
        public Task OpenAppInStore() => Task.CompletedTask;
    }

    [Fact]
    public async Task Forgot_password_sends_a_reset_for_a_registered_email_only()
    {
        await _app.ResetAsync();

        _app.Tap("Forgot Password?");
        _app.Answer("nobody@example.com");
        Assert.Contains("Unregistered Email", _app.Screen());
        _app.Answer("OK");

        _app.Tap("Forgot Password?");
        // This email differs in case from the registered one and still matches, so one reset is
        // stored for login 101.
        _app.Answer("Jane.Owner@example.com");
        Assert.Contains("Password Reset", _app.Screen());
        Assert.Equal(101, (int)Assert.Single(_app.Store.Table("passwordresets"))["WebLoginID"]);
    }

    [Fact]
    public async Task App_info_shows_the_server_and_the_api_version()
    {
        await _app.ResetAsync();

        _app.Tap("App info");

        var screen = _app.Screen();
        Assert.Contains("[AppInfoPopup]", screen);
        Assert.Contains(AppConfig.BaseApiUrl, screen);
        Assert.Contains("2.4", screen);
    }

    [Fact]
    public async Task Registration_prefills_a_matched_account_is_stored_and_confirmed_and_refuses_a_known_email()
    {
        await _app.ResetAsync();
        _app.Tap("Register");
        Assert.Contains("Texas", _app.Screen());
        _app.Pick("Association", "Maple Grove Homeowners Association");
        _app.Type("Account Number", "MG-1004");
        _app.Type("Last Name", "Newcomb");
        _app.Tap("Homeowner");
        _app.Tap("Homeowner");
        // The matched account fills in its email.
        Assert.Contains("[dana.newcomb@example.com]", _app.Screen());

        _app.Type("Email", "jane.owner@example.com");
        // An email that is already registered is refused.
        _app.Tap("Submit");
        Assert.Contains("This email address is already registered.", _app.Screen());
        _app.Answer("OK");

        _app.Type("Email", "dana.newcomb@example.com");
        _app.Tap("Submit");
        Assert.Contains("[RegistrationConfirmationPage]", _app.Screen());
        var registration = Assert.Single(_app.Store.Table("registrations"));
        // The stored registration carries the matched account's property and first name.
        Assert.Equal(1004, (int)registration["PropertyID"]);
        Assert.Equal("Dana", (string)registration["FirstName"]);

        _app.Tap("Close");
        Assert.Contains("[LoginPage]", _app.Screen());
    }

    [Fact]
    public async Task A_franchise_build_signs_in_on_the_auth_page_and_switches_between_the_users_logins()
    {
        await _app.ResetAsync();
        // The franchise settings are chosen through SELVIRO_SETTINGS and the resources reloaded.
        // The finally block clears the variable and reloads again, so later tests see the default
        // build.
        Environment.SetEnvironmentVariable("SELVIRO_SETTINGS", "settings-franchise");
        try
        {
            await Resolve<IAppCustomizationService>().PopulateAppResources();
            Assert.True(AppConfig.IsFranchise);
            var navigation = (INavigationService)_app.App.Container.Resolve(typeof(INavigationService));
            await navigation.NavigateAsync("/AuthPage");
            await _app.Settle();

            _app.Type("Email", "bob.board@example.com");
            _app.Type("Password", "nope");
            _app.Tap("Sign In");
            Assert.Contains("alert:", _app.Screen());
            // The failed sign-in alert is closed with its Sign In button.
            _app.Answer("Sign In");

            _app.Type("Password", "Board#2026");
            _app.Tap("Sign In");
            // The user's logins are listed, and the second one opens the other association, whose
            // address the menu then shows.
            Assert.Contains("CP-2001", _app.Screen());
            _app.Item(2);
            _app.Tap("Proceed");
            _app.Tap("Menu");
            Assert.Contains("300 Cedar Point Dr", _app.Screen());

            // Switch Account lists the same logins, and picking the first returns to the first
            // association.
            _app.Tap("Switch Account");
            _app.Item(1);
            _app.Tap("Proceed");
            _app.Tap("Menu");
            Assert.Contains("18 Maple Ave", _app.Screen());

            // The next user's menu lists her own logins only: one, so no switch.
            _app.Tap("Logout");
            _app.Answer("Yes");
            _app.Type("Email", "carol.condo@example.com");
            _app.Type("Password", "Cedar#2026");
            _app.Tap("Sign In");
            _app.Tap("Menu");
            Assert.Contains("300 Cedar Point Dr", _app.Screen());
            Assert.DoesNotContain("Switch Account", _app.Screen());
        }
        finally
        {
            Environment.SetEnvironmentVariable("SELVIRO_SETTINGS", null);
            await Resolve<IAppCustomizationService>().PopulateAppResources();
        }
    }

    [Fact]
    public async Task Contact_us_needs_a_valid_phone_and_stores_the_message()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Contact Us");
        _app.Type("Name *", "Jane Owner");
        _app.Type("Email", "jane.owner@example.com");
        _app.Type("Telephone", "555");
        _app.Type("AddDetailsEditor", "The east gate does not close.");
        // A three-digit phone keeps Submit disabled.
        Assert.Contains("<Submit> (disabled)", _app.Screen());

        _app.Type("Telephone", "5125550111");
        _app.Tap("Submit");

        Assert.Contains("Your message was sent.", _app.Screen());
        var message = Assert.Single(_app.Store.Table("contactmessages"));
        Assert.Equal("The east gate does not close.", (string)message["Details"]);
        // The message is stored under association 1.
        Assert.Equal(1, (int)message["AssociationID"]);
    }

    [Fact]
    public async Task Contact_us_sends_a_second_message_after_the_first()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Contact Us");
        // The same form is filled and sent twice, and the store keeps both messages in the order
        // they were sent.
        foreach (var details in new[] { "The east gate does not close.", "The pool light is out." })
        {
            _app.Type("Name *", "Jane Owner");
            _app.Type("Email", "jane.owner@example.com");
            _app.Type("Telephone", "5125550111");
            _app.Type("AddDetailsEditor", details);
            _app.Tap("Submit");
            Assert.Contains("Your message was sent.", _app.Screen());
            _app.Answer("OK");
        }

        Assert.Equal(new[] { "The east gate does not close.", "The pool light is out." },
            _app.Store.Table("contactmessages").Select(m => (string)m["Details"]));
    }

    [Fact]
    public async Task Contact_info_shows_the_association_or_the_management_company_as_configured()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Contact Info");
        // The first association shows its company name as stored. The second shows its management
        // company.
        Assert.Contains((string)_app.Store.Table("associations")[0]["CompanyName"], _app.Screen());

        // Signing in again without a reset switches to the other owner.
        await SignInToMenuAsync("carol.condo@example.com", "Cedar#2026");
        _app.Tap("Contact Info");
        Assert.Contains("Lakeside Property Management", _app.Screen());
        Assert.Contains("900 Congress Ave", _app.Screen());
    }

    [Fact]
    public async Task Content_hub_opens_the_configured_address_in_the_browser()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");

        Assert.Contains("/contenthub", Browsed(() => _app.Tap("Content Hub")));
    }

    [Fact]
    public async Task Account_info_lists_the_ledger_with_running_balances()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");
        OpenInMenuTab("AccountInfoPage");
        var screen = _app.Screen();
        Assert.Contains("Previous Balance Through", screen);
        Assert.Contains("$420.00", screen);

        // A start date after the end date is refused with a message.
        _app.Date("FromDate", new DateTime(2027, 1, 1));
        _app.Date("ToDate", new DateTime(2026, 12, 1));
        _app.Tap("Search");
        Assert.Contains("The start date must not be after the end date.", _app.Screen());
    }

    [Fact]
    public async Task The_sub_ledger_popup_lists_the_accounts_with_their_balances_and_returns_the_one_tapped()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");
        // Ledgers are fetched as the signed-in owner, and the popup is built and shown inside Run.
        var ledgers = await Resolve<ILedgerService>().GetLedgers();
        LedgerModel picked = null;

        _app.Run(() =>
        {
            var popup = new SelectTransactionPopup(ledgers);
            // Result is read as a LedgerModel, and anything else gives null. Tapping the first row
            // returns the ledger with Id 1.
            popup.Dismissed += (sender, args) => picked = args.Result as LedgerModel;
            Application.Current.MainPage.Navigation.ShowPopup(popup);
        });
        var screen = _app.Screen();
        Assert.Contains("Assessments $370.00", screen);
        Assert.Contains("Amenity deposits $50.00", screen);

        _app.Item(1);
        // picked?.Id is null if the popup never closed, so the assert fails then too.
        Assert.Equal(1, picked?.Id);
    }

    [Fact]
    public async Task Switch_account_needs_a_choice_then_signs_in_to_the_chosen_account()
    {
        await SignInToMenuAsync("bob.board@example.com", "Board#2026");
        OpenInMenuTab(PageNameConstants.NAMEOF_SWITCH_ACCOUNT_PAGE);
        Assert.Contains("CP-2001", _app.Screen());

        // Tapping Switch before choosing an account only shows a message.
        _app.Tap("Switch Account");
        Assert.Contains("Select an account to switch to.", _app.Screen());
        _app.Answer("OK");

        _app.Item(1);
        _app.Tap("Switch Account");
        _app.Tap("Menu");
        Assert.Contains("300 Cedar Point Dr", _app.Screen());
        // The verification cache now holds the chosen property, stored as a string.
        Assert.Equal("2001", AppCache.CurrentUserVerificationDTO.PropertyID);
    }

    [Fact]
    public async Task The_ledger_starts_from_the_balance_before_the_range_and_runs_through_each_line()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");

        // The first line carries the balance through the day before the range starts. Each later
        // line adds its amount to a running balance: 50, then 235, then 420. PreviousBalance ends
        // equal to the last line's balance.
        var ledger = await Resolve<IAccountService>().GetAccountLedgerDetails(new DateTime(2026, 11, 1), new DateTime(2026, 12, 31));

        var lines = ledger.ListLedgerPropertyModel;
        Assert.Equal("Previous Balance Through 10/31/2026", lines[0].Description);
        Assert.Equal(50m, lines[0].Balance);
        Assert.Equal(new[] { 235m, 420m }, lines.Skip(1).Select(l => l.Balance));
        Assert.Equal(420m, ledger.PreviousBalance);
    }

    [Fact]
    public async Task The_menu_keeps_its_section_order_drops_empty_sections_and_sorts_items_by_order()
    {
        await SignInToMenuAsync("jane.owner@example.com", "Maple#2026");

        var sections = AppCache.MenuItems;
        var ids = sections.Select(section => section.SectionId).ToList();
        var fixedOrder = new[] { MenuSection.MyAssociation, MenuSection.MyInformation, MenuSection.BoardOverview, MenuSection.AdditionalInfo, MenuSection.SignOff };
        // Sorting the section ids by their index in fixedOrder must leave them unchanged, so
        // sections keep that relative order. An id missing from fixedOrder gets index -1 and would
        // have to come first.
        Assert.Equal(ids.OrderBy(id => Array.IndexOf(fixedOrder, id)), ids);
        Assert.DoesNotContain(MenuSection.BoardOverview, ids);
        Assert.All(sections, section => Assert.NotEmpty(section));
        foreach (var section in sections)
        {
            // Items with Data are left out of this check; the others must rise by Order.
            var orders = section.Where(i => i.Data == null).Select(i => i.Order).ToList();
            Assert.Equal(orders.OrderBy(o => o), orders);
        }
        Assert.All(sections.Where(section => section.SectionId == MenuSection.MyAssociation),
            section => Assert.Equal("Maple Grove Homeowners Association", section.SectionTitle));
    }

    /// <summary>
    /// An empty string passes this rule, while a missing suffix or a space fails it.
    /// </summary>
    [Theory]
    [InlineData("jane@example.com", true)]
    [InlineData("", true)]
    [InlineData("jane@example", false)]
    [InlineData("jane example.com", false)]
    public void An_email_needs_a_name_a_domain_and_a_suffix(string email, bool valid) =>
        Assert.Equal(valid, new EmailValidationRule().Check(email));

    /// <summary>
    /// Punctuation is ignored. Eleven digits with a leading 1 pass; seven digits, or a letter among
    /// the digits, fail.
    /// </summary>
    [Theory]
    [InlineData("(512) 555-0111", true)]
    [InlineData("1-512-555-0111", true)]
    [InlineData("555-0111", false)]
    [InlineData("512555011x", false)]
    public void A_phone_number_has_ten_digits(string phone, bool valid) =>
        Assert.Equal(valid, new PhoneNumberValidationRule().Check(phone));
}
