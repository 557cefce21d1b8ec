/*
 * Phone-level tests of the Directory and Home Owners pages, run through the shared app fixture.
 * Most sign in as an owner of association 1, and one signs in as a member of another association.
 * Names parses the names of the numbered rows, so their order can be compared as a list. Printed
 * captures what the dialer and the mail composer write to the console. The search, sort and
 * refresh tests change the list in place and compare the names after each step.
 */
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;
using Xunit;

namespace SelviRo.Tests.Directory;

/// <summary>The association's directories and home-owner list as the phone shows them.</summary>
[Collection("app")]
public class DirectoryTests
{
    private readonly AppFixture _app;

    public DirectoryTests(AppFixture app)
    {
        _app = app;
    }

    /// <summary>The names of the list items on screen, in order.</summary>
    private List<string> Names() =>
        Regex.Matches(_app.Screen(), @"^\s+\d+\. Name \| ([^|]+) \|", RegexOptions.Multiline).Select(m => m.Groups[1].Value.Trim()).ToList();

    /// <summary>What the taps print (the phone dialer and the e-mail composer).</summary>
    private string Printed(Action action)
    {
        // Console output is redirected only while the action runs; the finally block restores the
        // previous writer even if the action throws.
        var output = new StringWriter();
        var previous = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return output.ToString();
    }

    private async Task OpenDirectoryAsync(string directory)
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Menu");
        _app.Tap("Directory");
        // Picking a directory loads its members.
        _app.Pick("Select Directory", directory);
    }

    [Fact]
    public async Task Directory_from_the_menu_offers_the_directories_of_the_users_association()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");

        _app.Tap("Menu");
        _app.Tap("Directory");

        var screen = _app.Screen();
        Assert.Contains("[DirectoryPage]", screen);
        // No directory is chosen at first: the picker shows an empty value and the page asks for
        // one.
        Assert.Contains("Select Directory: [] of Residents | Board of Directors", screen);
        Assert.Contains("please select a directory", screen);
    }

    [Fact]
    public async Task A_chosen_directory_lists_the_members_who_allow_it_with_each_number_decrypted_in_its_own_row()
    {
        await OpenDirectoryAsync("Residents");

        // Five members of association 1 are listed under Residents, sorted by last name.
        Assert.Equal(new[] { "Bob Board", "Arthur Kim", "Priya Natarajan", "Jane Owner", "Elena Ruiz" }, Names());
        _app.Item(3);
        var screen = _app.Screen();
        // Each decrypted number sits on its own row, prefixed with H, W or M.
        Assert.Contains("Priya Natarajan | Address | 24 Maple Ave | <less> | City | Austin | State | TX | Zip | 78704 | Phone | H - 5125550201 | W - 5125550202 | M - 5125550203 | Email | priya.n@example.com", screen);
        // The encrypted form of a number must never reach the screen.
        Assert.DoesNotContain(EncryptionService.EncryptData("5125550202"), screen);

        _app.Pick("Select Directory", "Board of Directors");
        Assert.Equal(new[] { "Bob Board", "Priya Natarajan" }, Names());
    }

    [Fact]
    public async Task Members_can_be_searched_shown_less_called_and_emailed()
    {
        await OpenDirectoryAsync("Residents");

        // The search ignores case and also matches addresses, not only names.
        _app.Type("Search Users", "MAPLE");
        Assert.Equal(new[] { "Bob Board", "Priya Natarajan", "Jane Owner" }, Names());

        _app.Item(2);
        // Tapping a number dials it and tapping the email opens the composer; the host prints each
        // action.
        Assert.Contains("[phone] 5125550202", Printed(() => _app.Tap("W - 5125550202")));
        Assert.Contains("[email] priya.n@example.com", Printed(() => _app.Tap("priya.n@example.com")));
        // "less" collapses the expanded row, which hides the email again.
        _app.Tap("less");
        Assert.DoesNotContain("priya.n@example.com", _app.Screen());
    }

    [Fact]
    public async Task A_search_without_a_match_shows_no_data_and_clearing_it_reloads_the_whole_directory()
    {
        await OpenDirectoryAsync("Residents");

        _app.Type("Search Users", "Springfield");
        Assert.Contains("No data found", _app.Screen());
        Assert.Empty(Names());

        // Clearing the search reloads all five residents.
        _app.Type("Search Users", "");
        Assert.Equal(5, Names().Count);
    }

    [Fact]
    public async Task Members_of_another_association_are_not_listed_and_its_directories_are_its_own()
    {
        await _app.SignInAsync("carol.condo@example.com", "Cedar#2026");
        _app.Tap("Menu");
        _app.Tap("Directory");

        // The picker offers only the other association's own directories.
        Assert.Contains("of Owners | Committees", _app.Screen());
        _app.Pick("Select Directory", "Owners");
        Assert.Equal(new[] { "Diego Alvarez", "Carol Condo", "Samuel Osei" }, Names());
    }

    [Fact]
    public async Task Home_owners_are_searched_sorted_by_each_field_in_both_directions_and_refreshed()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        _app.Tap("Menu");
        _app.Tap("Home Owners");

        // Home owners start in last-name order, and the glyph reverses the direction.
        Assert.Equal(new[] { "Bob Board", "Arthur Kim", "Priya Natarajan", "Jane Owner", "Elena Ruiz", "Marcus Webb" }, Names());
        _app.Tap("glyph");
        Assert.Equal("Marcus Webb", Names().First());

        _app.Pick("Sort by: Last Name", "Street Address");
        // The glyph reverses the street order exactly.
        Assert.Equal(new[] { "Arthur Kim", "Elena Ruiz", "Marcus Webb", "Priya Natarajan", "Bob Board", "Jane Owner" }, Names());
        _app.Tap("glyph");
        Assert.Equal(new[] { "Jane Owner", "Bob Board", "Priya Natarajan", "Marcus Webb", "Elena Ruiz", "Arthur Kim" }, Names());

        _app.Pick("Sort by: Street Address", "Additional Owners");
        // Only the three rows that this sort places are checked: they are last in one direction
        // and first in the other.
        Assert.Equal(new[] { "Jane Owner", "Priya Natarajan", "Elena Ruiz" }, Names().Skip(3));
        _app.Tap("glyph");
        Assert.Equal(new[] { "Elena Ruiz", "Priya Natarajan", "Jane Owner" }, Names().Take(3));

        _app.Item(1);
        // Item 1 expands to show its additional owner.
        Assert.Contains("Additional Owner | Tomas Ruiz", _app.Screen());
        // Only the owners whose rows contain "an" stay listed.
        _app.Type("Search Owners", "an");
        Assert.Equal(new[] { "Priya Natarajan", "Jane Owner" }, Names());

        // The store is locked while the row is added, since the server reads the same table.
        lock (_app.Store.Sync)
        {
            _app.Store.Table("residents").Add(new JObject { ["Id"] = 30, ["AssociationID"] = 1, ["FirstName"] = "Nadia", ["LastName"] = "Hassan", ["StreetNumber"] = 5, ["StreetAddress"] = "Elm St" });
        }
        // Refresh fetches the owners again, so the row added straight to the store appears.
        _app.Phone.Commands.Refresh();
        Assert.Contains("Nadia Hassan", Names());
    }

    [Fact]
    public async Task Directory_and_home_owners_stay_out_of_the_menu_where_the_association_has_not_enabled_them()
    {
        // The fixture is reset without signing in, so both widgets are off before the menu is
        // built.
        await _app.ResetAsync();
        var config = (JObject)_app.Store.Table("associations").First(a => (int)a["AssociationID"] == 1)["Config"];
        config["DirectoryInfo"]["WidgetAvailable"] = false;
        config["HomeOwnerList"]["WidgetAvailable"] = false;

        _app.Type("Email", "jane.owner@example.com");
        _app.Type("Password", "Maple#2026");
        _app.Tap("Sign In");
        _app.Tap("Menu");

        var screen = _app.Screen();
        Assert.Contains("Contact Us", screen);
        Assert.DoesNotContain("Directory", screen);
        Assert.DoesNotContain("Home Owners", screen);
    }
}
