/*
 * Drives the app's profile screens through a shared fixture, the way a user would. Each test signs
 * in one of three seeded accounts, goes from the menu to My Profile and usually to one sub-page,
 * then types, toggles, picks and taps, and answers the dialogs that follow. Most saves are checked
 * twice: against the fixture's store, whose tables hold JObject rows, and against the screen text
 * after the page is reopened. That means a value must both persist and read back. Other tests
 * check that a form keeps its button disabled, or that a dialog refuses bad input and leaves the
 * store unchanged.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace SelviRo.Tests.Profile;

/// <summary>My profile and its account settings, worked on the phone's screen.</summary>
[Collection("app")]
public class ProfileTests
{
    /// <summary>
    /// The tests treat these accounts as WebLoginID 101, 102 and 103 in the users table. Bob is the
    /// one shown the board invoice notice. Carol's association uses the property contact module.
    /// </summary>
    private const string Jane = "jane.owner@example.com";
    private const string Bob = "bob.board@example.com";
    private const string Carol = "carol.condo@example.com";

    /// <summary>
    /// These are the seeded sign-in passwords, looked up by email. Indexing with any other email
    /// throws KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<string, string> Passwords = new()
    {
        [Jane] = "Maple#2026",
        [Bob] = "Board#2026",
        [Carol] = "Cedar#2026"
    };

    /// <summary>
    /// xUnit passes in the fixture instance of the "app" collection, so every test in that
    /// collection works against it.
    /// </summary>
    private readonly AppFixture _app;

    public ProfileTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>
    /// Signing in must finish before the menu taps, because those taps act on whatever screen is
    /// current.
    /// </summary>
    private async Task OpenProfile(string email)
    {
        await _app.SignInAsync(email, Passwords[email]);
        _app.Tap("Menu");
        _app.Tap("My Profile");
    }

    /// <summary>
    /// Every sub-page test starts from the profile page, since the link is tapped there.
    /// </summary>
    private async Task Open(string email, string link)
    {
        await OpenProfile(email);
        _app.Tap(link);
    }

    /// <summary>
    /// Single throws unless exactly one user row has this id. A lookup therefore also checks that
    /// the store holds no duplicate user.
    /// </summary>
    private JObject User(int webLoginId) => _app.Store.Table("users").Single(u => (int)u["WebLoginID"] == webLoginId);

    /// <summary>
    /// The rows come back lazily, so each enumeration reads the table as it is at that moment.
    /// </summary>
    private IEnumerable<JObject> Rows(string table, int webLoginId) => _app.Store.Table(table).Where(r => (int)r["WebLoginID"] == webLoginId);

    /// <summary>
    /// Dialogs are answered in the order given, typically a "Yes" confirmation followed by an "OK"
    /// acknowledgment.
    /// </summary>
    private void AnswerAll(params string[] buttons)
    {
        foreach (var button in buttons)
        {
            _app.Answer(button);
        }
    }

    [Fact]
    public async Task My_profile_shows_the_account_the_name_the_decrypted_phones_and_the_settings()
    {
        await OpenProfile(Jane);

        // The screen is rendered as text, with field values in square brackets. The stored phone
        // number is shown formatted as (512) 555-0113.
        var screen = _app.Screen();
        Assert.Contains("[MyProfilePage]", screen);
        Assert.Contains("Account MG-1001", screen);
        Assert.Contains("12, Maple Ave", screen);
        Assert.Contains("[Jane]", screen);
        Assert.Contains("[(512) 555-0113]", screen);
        Assert.Contains("Interest Groups", screen);
        Assert.Contains("ARC Email Notifications", screen);
        // E-mail and address management belong to associations with the property contact module.
        Assert.DoesNotContain("Property Addresses", screen);
    }

    [Fact]
    public async Task Edited_name_and_phones_are_saved_and_read_back()
    {
        await OpenProfile(Jane);

        _app.Type("First Name", "Janet");
        _app.Type("Mobile Phone", "5125559876");
        // Typing an empty string clears the field. The assertion below checks that it is saved as
        // "" and not dropped.
        _app.Type("Work Phone", "");
        _app.Tap("Save");
        // Saving asks for confirmation ("Yes"), then reports success ("OK").
        AnswerAll("Yes", "OK");

        var jane = User(101);
        Assert.Equal("Janet", (string)jane["FirstName"]);
        Assert.Equal("5125559876", (string)jane["MobilePhone"]);
        Assert.Equal("", (string)jane["WorkPhone"]);
        // Reopening My Profile makes the page show values read back from the store rather than the
        // text just typed. The digits 5125559876 come back formatted as (512) 555-9876.
        _app.Back();
        _app.Tap("My Profile");
        var screen = _app.Screen();
        Assert.Contains("[Janet]", screen);
        Assert.Contains("[(512) 555-9876]", screen);
    }

    [Fact]
    public async Task A_phone_number_too_short_keeps_save_disabled()
    {
        await OpenProfile(Jane);

        // Three digits are too few for a phone number, so the form refuses to enable Save without
        // any server call.
        _app.Type("Mobile Phone", "555");

        Assert.Contains("<Save> (disabled)", _app.Screen());
    }

    [Fact]
    public async Task A_changed_password_signs_in_afterwards_and_the_old_one_no_longer_does()
    {
        await Open(Jane, "Change Password");

        _app.Type("Current Password", "Maple#2026");
        _app.Type("New Password", "Birch#2027");
        _app.Type("Confirm New Password", "Birch#2027");
        _app.Tap("Change Password");
        AnswerAll("Yes", "OK");
        // The store row holds the new password once both dialogs are answered.
        Assert.Equal("Birch#2027", (string)User(101)["Password"]);

        _app.Tap("Menu");
        _app.Tap("Logout");
        _app.Answer("Yes");
        _app.Type("Email", Jane);
        _app.Type("Password", "Maple#2026");
        _app.Tap("Sign In");
        // The old password is refused after the change, and the error dialog must be dismissed
        // before retyping.
        Assert.Contains("The email address or password is incorrect.", _app.Screen());
        _app.Answer("OK");
        _app.Type("Password", "Birch#2027");
        _app.Tap("Sign In");
        // Sign-in completes asynchronously, so the test polls every 100 ms for up to 20 seconds
        // (about 200 checks) until the tab bar appears. The final assert reports a failure if the
        // deadline passed first.
        var deadline = DateTime.UtcNow.AddSeconds(20);
        while (!_app.Screen().Contains("tabs:") && DateTime.UtcNow < deadline)
        {
            await Task.Delay(100);
        }
        Assert.Contains("tabs:", _app.Screen());
    }

    /// <summary>
    /// The first row keeps the confirmation equal to the password, so only the strength rule is at
    /// stake. The second row uses a strong password with a mismatching confirmation, so only the
    /// match rule is.
    /// </summary>
    [Theory]
    [InlineData("weakpass", "weakpass", "Password must be at least 8 characters")]
    [InlineData("Birch#2027", "Birch#2028", "Password does not match new password")]
    public async Task A_weak_or_unconfirmed_new_password_is_refused_by_the_form(string password, string confirmation, string message)
    {
        await Open(Jane, "Change Password");

        _app.Type("Current Password", "Maple#2026");
        _app.Type("New Password", password);
        _app.Type("Confirm New Password", confirmation);

        var screen = _app.Screen();
        Assert.Contains(message, screen);
        Assert.Contains("<Change Password> (disabled)", screen);
    }

    [Fact]
    public async Task The_server_refuses_a_password_change_when_the_current_password_changed_elsewhere()
    {
        await Open(Jane, "Change Password");
        // Changing the stored password after the page has opened but before submitting means the
        // typed current password no longer matches at save time.
        User(101)["Password"] = "Elsewhere#2026";

        _app.Type("Current Password", "Maple#2026");
        _app.Type("New Password", "Birch#2027");
        _app.Type("Confirm New Password", "Birch#2027");
        _app.Tap("Change Password");
        _app.Answer("Yes");

        // Only the confirmation is answered here, because the save fails and shows its own message
        // instead of the success dialog.
        Assert.Contains("Your changes were not saved.", _app.Screen());
        Assert.Equal("Elsewhere#2026", (string)User(101)["Password"]);
    }

    [Fact]
    public async Task Checked_interest_groups_are_saved_and_read_back()
    {
        await Open(Jane, "Interest Groups");
        Assert.Contains("(on) | Neighborhood Watch", _app.Screen());

        // Garden Club is switched on and Neighborhood Watch off. The stored list becomes exactly
        // [1], which shows that Garden Club is group 1 and that no other group is on.
        _app.Toggle("Garden Club");
        _app.Toggle("Neighborhood Watch");
        _app.Tap("Save");
        AnswerAll("Yes", "OK");

        Assert.Equal(new[] { 1 }, ((JArray)User(101)["InterestGroupIDs"]).Select(id => (int)id));
        _app.Tap("Interest Groups");
        var screen = _app.Screen();
        Assert.Contains("(on) | Garden Club", screen);
        Assert.Contains("(off) | Neighborhood Watch", screen);
    }

    [Fact]
    public async Task Tenant_sign_in_for_the_property_is_saved()
    {
        await Open(Jane, "Login Preferences");
        // Save stays disabled until a setting differs from what was loaded.
        Assert.Contains("<Save> (disabled)", _app.Screen());

        _app.Toggle("Allow my tenants to sign in");
        _app.Tap("Save");
        AnswerAll("Yes", "OK");

        // Property 1001 is Jane's account, and the preference is stored on the property row rather
        // than on the user.
        Assert.True((bool)_app.Store.Table("properties").Single(p => (int)p["PropertyID"] == 1001)["IsTenantAllowed"]);
        _app.Tap("Login Preferences");
        // Removing carriage returns lets the "(on)\n" match succeed whatever line endings the
        // screen uses.
        Assert.Contains("(on)\nAllow my tenants to sign in", _app.Screen().Replace("\r", ""));
    }

    [Fact]
    public async Task Sms_phones_and_the_board_invoice_notice_are_saved_and_read_back()
    {
        await Open(Bob, "Notification Settings");
        var screen = _app.Screen();
        Assert.Contains("<Save> (disabled)", screen);
        Assert.Contains("11. (on) | Invoice Notification", screen);

        // This page saves with only an "OK" dialog, with no "Yes" confirmation before it.
        _app.Toggle("Mobile Phone");
        _app.Toggle("Invoice Notification");
        _app.Tap("Save");
        _app.Answer("OK");

        var bob = User(102);
        Assert.True((bool)bob["MobilePhoneChecked"]);
        // Turning the Invoice Notification line off is stored as ReceiveNotice = false.
        Assert.False((bool)bob["ReceiveNotice"]);
        _app.Tap("Notification Settings");
        screen = _app.Screen();
        Assert.Contains("3. (on) | Mobile Phone", screen);
        Assert.Contains("11. (off) | Invoice Notification", screen);
    }

    /// <summary>COMMUNITY-15: the calendar's reminder subscriptions are chosen on the profile's notification page.</summary>
    [Fact]
    public async Task Calendar_reminders_chosen_on_the_profile_are_stored_per_category()
    {
        await Open(Jane, "Notification Settings");
        // Board Meetings starts with a two-day reminder.
        Assert.Contains("Board Meetings | : [2]", _app.Screen());

        _app.Pick("Board Meetings", "No notification");
        _app.Pick("Social Events", "4");
        _app.Tap("Save");
        _app.Answer("OK");

        // ToDictionary throws on a repeated CategoryID, so this also checks that there is one
        // reminder row per category. Category 1 is Board Meetings and category 2 is Social Events.
        var days = Rows("calendarnotifications", 101).ToDictionary(n => (int)n["CategoryID"], n => (int)n["Days"]);
        // Choosing "No notification" is stored as 0 days, and it reads back as that label.
        Assert.Equal(0, days[1]);
        Assert.Equal(4, days[2]);
        _app.Tap("Notification Settings");
        var screen = _app.Screen();
        Assert.Contains("Board Meetings | : [No notification]", screen);
        Assert.Contains("Social Events | : [4]", screen);
    }

    [Fact]
    public async Task E_statements_are_saved_and_the_calendar_reminders_kept()
    {
        await Open(Jane, "Billing Information");

        _app.Toggle("Receive e-statements");
        _app.Tap("Save");
        AnswerAll("Yes", "OK");

        // Jane's e-statements start on, so the toggle saves false.
        Assert.False((bool)User(101)["ReceiveStatements"]);
        // Category 1 still holds 2 days, which shows that saving billing left the calendar
        // reminders as they were.
        Assert.Equal(2, (int)Rows("calendarnotifications", 101).Single(n => (int)n["CategoryID"] == 1)["Days"]);
    }

    [Fact]
    public async Task With_the_property_contact_module_billing_goes_through_the_billing_service()
    {
        await Open(Carol, "Billing Information");

        _app.Toggle("Receive e-statements");
        _app.Tap("Save");
        AnswerAll("Yes", "OK");

        // Carol's e-statements start off, so the toggle saves true.
        Assert.True((bool)User(103)["ReceiveStatements"]);
        // The other branch posts the whole profile to the calendar endpoint, which also rewrites the board summary flag.
        Assert.Null(User(103)["BoardTaskSummary"]);
    }

    [Fact]
    public async Task A_correspondence_choice_is_accepted_after_the_disclaimer_and_saved()
    {
        await Open(Carol, "Communication Preferences");
        Assert.Contains("You receive correspondence by email and by mail.", _app.Screen());

        _app.Tap("Change Preferences");
        _app.Tap("Receive By Mail");
        // I Accept stays disabled until the disclaimer has been scrolled, and the Scroll command
        // is what enables it.
        Assert.Contains("<I Accept> (disabled)", _app.Screen());
        _app.Phone.Commands.Scroll();
        _app.Tap("I Accept");
        _app.Answer("Yes");

        Assert.Contains("You receive correspondence by email.", _app.Screen());
        _app.Answer("OK");
        // Tapping Receive By Mail removed the mail option, which leaves email only.
        Assert.False((bool)User(103)["ReceiveCorrespondenceByMail"]);
        Assert.True((bool)User(103)["ReceiveCorrespondenceByEmail"]);
    }

    [Fact]
    public async Task A_secondary_email_is_changed_and_a_malformed_one_refused()
    {
        await Open(Carol, "Manage Email");
        _app.Tap("Edit Secondary");

        // The field is addressed by its label "EmailAddress", with no space. The malformed value
        // must be refused with a dialog before the valid one is typed.
        _app.Type("EmailAddress", "not-an-email");
        _app.Tap("Save");
        Assert.Contains("Please enter a valid email address.", _app.Screen());
        _app.Answer("OK");
        _app.Type("EmailAddress", "carol.lake@example.net");
        _app.Tap("Save");

        Assert.Equal("carol.lake@example.net", (string)User(103)["SecondaryEmail"]);
        Assert.Contains("carol.lake@example.net", _app.Screen());
    }

    [Fact]
    public async Task Property_addresses_list_and_the_only_mailing_address_stays_on()
    {
        await Open(Carol, "Property Addresses");
        var screen = _app.Screen();
        Assert.Contains("1. Property Address | 300 Cedar Point Dr | Unit 4B | Round Rock, Texas 78664 | Mailing Address | (on)", screen);
        Assert.Contains("2. Seasonal Address | 88 Lakeshore Dr | Denver, Colorado 80203 | Mailing Address | (off)", screen);

        // This tries to switch off the only mailing address. The page refuses with a dialog, and
        // the toggle stays on.
        _app.Toggle("Mailing Address");

        Assert.Contains("At least one address must receive mail.", _app.Screen());
        _app.Answer("OK");
        Assert.Contains("Round Rock, Texas 78664 | Mailing Address | (on)", _app.Screen());
    }

    [Fact]
    public async Task An_edited_address_is_saved_and_listed()
    {
        await Open(Carol, "Property Addresses");
        // Item(2) opens the second listed address, which the store holds as Id 2.
        _app.Item(2);

        _app.Type("City", "Boulder");
        _app.Pick("State", "Arizona");
        _app.Toggle("Mailing Address");
        _app.Tap("Save");
        _app.Answer("OK");

        var row = _app.Store.Table("propertyaddresses").Single(a => (int)a["Id"] == 2);
        Assert.Equal("Boulder", (string)row["City"]);
        Assert.True((bool)row["IsMailingAddress"]);
        // The new city and state appear in the list, and the unchanged zip 80203 is kept.
        Assert.Contains("2. Seasonal Address | 88 Lakeshore Dr | Boulder, Arizona 80203 | Mailing Address | (on)", _app.Screen());
    }

    [Fact]
    public async Task A_new_address_is_added_once_its_zip_is_valid()
    {
        await Open(Carol, "Property Addresses");
        _app.Tap("Add Address");

        _app.Pick("Address Type", "Work Address");
        _app.Type("Address Number", "1200");
        _app.Type("Street Address", "Congress Ave");
        _app.Type("City", "Austin");
        _app.Pick("State", "Arizona");
        // A three-digit zip keeps Save disabled. Five digits, as typed next, enable it.
        _app.Type("Zip", "787");
        Assert.Contains("<Save> (disabled)", _app.Screen());
        _app.Type("Zip", "78701");
        _app.Tap("Save");
        _app.Answer("OK");

        Assert.Contains("3. Work Address | 1200 Congress Ave | Austin, Arizona 78701 | Mailing Address | (off)", _app.Screen());
        // Carol's two existing addresses plus the new one give 3 rows.
        Assert.Equal(3, Rows("propertyaddresses", 103).Count());
    }

    [Fact]
    public async Task Opting_out_of_the_membership_list_is_saved_and_read_back()
    {
        await Open(Jane, "Membership List Opt-Out");
        Assert.Contains("[12 Maple Ave]", _app.Screen());

        _app.Tap("I choose to opt-out of being listed on the membership list");
        // Clearing the email after choosing to opt out disables Save, so opting out requires an
        // email.
        _app.Type("Email Address:", "");
        Assert.Contains("<Save> (disabled)", _app.Screen());
        _app.Type("Email Address:", "jane.lists@example.com");
        _app.Tap("Save");
        _app.Answer("OK");

        var row = Rows("membershipoptouts", 101).Single();
        Assert.True((bool)row["numMembershipListOptOut"]);
        Assert.Equal("jane.lists@example.com", (string)row["txtMembershipListOptOutEmailAddress"]);
        // The opt-out is stamped with the date that DateTime.Today gives.
        Assert.Equal(DateTime.Today, (DateTime)row["dteMembershipListOptOutDate"]);
        _app.Tap("Membership List Opt-Out");
        Assert.Contains("(on)\nI choose to opt-out", _app.Screen().Replace("\r", ""));
    }

    [Fact]
    public async Task Arc_email_choices_are_saved_for_the_property()
    {
        await Open(Jane, "ARC Email Notifications");

        _app.Toggle("Receive ARC Discussion Emails");
        _app.Toggle("Receive ARC Notice of New Items for Review");
        _app.Tap("Save");
        _app.Answer("OK");

        var row = Rows("arcnotifications", 101).Single(r => (int)r["PropertyID"] == 1001);
        // The ARC choices are stored as 0/1 integers, not booleans. The toggles turned discussion
        // emails off and new-item notices on.
        Assert.Equal(0, (int)row["ReceiveARCDiscussionEmail"]);
        Assert.Equal(1, (int)row["ReceiveARCNotifcationForNewItem"]);
    }

    [Fact]
    public async Task Another_account_is_added_after_a_wrong_street_number_is_refused()
    {
        await Open(Jane, "Add Account");

        _app.Type("Account Number", "MG-1003");
        // With street number 9 the account is refused. Only the street number is retyped before
        // the retry, so the other fields keep their values.
        _app.Type("Street Number", "9");
        _app.Type("Street Address", "Birch Ct");
        _app.Type("City", "Austin");
        _app.Pick("State", "Texas");
        _app.Type("Zip", "78704");
        _app.Tap("Add Account");
        Assert.Contains("No account matches this account number and street number.", _app.Screen());
        _app.Answer("OK");
        _app.Type("Street Number", "7");
        _app.Tap("Add Account");

        // Adding the account opens ProfileUpdatePage, and Close returns to the profile.
        Assert.Contains("[ProfileUpdatePage]", _app.Screen());
        Assert.Contains(1003, ((JArray)User(101)["PropertyIDs"]).Select(id => (int)id));
        _app.Tap("Close");
        Assert.Contains("[MyProfilePage]", _app.Screen());
    }

    [Fact]
    public async Task A_deleted_account_signs_out_and_can_no_longer_sign_in()
    {
        await OpenProfile(Bob);

        _app.Tap("Delete Account");
        _app.Answer("Yes");
        _app.Answer("OK");

        Assert.Contains("[LoginPage]", _app.Screen());
        // No dialog remains open once sign-out has landed on the login page.
        Assert.Null(_app.Phone.Dialogs.Top);
        // The user row still exists and is marked Deleted. Signing in with it now fails.
        Assert.True((bool)User(102)["Deleted"]);
        _app.Type("Email", Bob);
        _app.Type("Password", Passwords[Bob]);
        _app.Tap("Sign In");
        Assert.Contains("The email address or password is incorrect.", _app.Screen());
    }

    [Fact]
    public async Task An_account_with_a_recurring_payment_is_not_deleted()
    {
        await OpenProfile(Carol);

        _app.Tap("Delete Account");
        _app.Answer("Yes");

        Assert.Contains("active recurring payment", _app.Screen());
        _app.Answer("OK");
        // The recurring payment blocks deletion, so Deleted is never written and stays null.
        Assert.Null(User(103)["Deleted"]);
        Assert.Contains("[MyProfilePage]", _app.Screen());
    }
}
