/*
 * From a reset, signed-out app, tapping Sign In without typing anything keeps the login page
 * showing and reports the email or password as incorrect.
 */
using Xunit;

namespace SelviRo.Tests.Start;

/// <summary>The app's start as the phone shows it.</summary>
[Collection("app")]
public class AppStartTests
{
    private readonly AppFixture _app;

    public AppStartTests(AppFixture app)
    {
        _app = app;
    }

    [Fact]
    public async Task Signed_out_the_login_page_asks_for_email_and_password_before_signing_in()
    {
        await _app.ResetAsync();

        _app.Tap("Sign In");

        var screen = _app.Screen();
        Assert.Contains("[LoginPage]", screen);
        Assert.Contains("The email address or password is incorrect.", screen);
    }
}
