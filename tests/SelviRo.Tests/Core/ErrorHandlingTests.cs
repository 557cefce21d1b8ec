/*
 * Integration tests of the error paths, signed in as an owner through the shared app fixture. The
 * first test breaks the server's data in the store: an unknown id, a module switched off and a
 * changed login id. It then checks which exception each service client call throws. The second
 * test feeds exceptions straight into the exception handling service and reads the dialog it
 * shows, the exception log table and the page it leaves the app on. Services are resolved from the
 * app's Unity container, so they are the ones the running app uses.
 */
using Newtonsoft.Json.Linq;
using SelviRo.Core.Exceptions;
using SelviRo.Core.Services;
using SelviRo.Directory.ServiceClients;
using SelviRo.Host;
using SelviRo.Violations.ServiceClients;
using Unity;
using Xamarin.Essentials;
using Xunit;

namespace SelviRo.Tests.Core;

/// <summary>
/// How the service clients turn the server's refusals into exceptions, and what the exception
/// handling then shows the user.
/// </summary>
[Collection("app")]
public class ErrorHandlingTests
{
    private readonly AppFixture _app;

    public ErrorHandlingTests(AppFixture app) => _app = app;

    private T Resolve<T>() => AppCache.AppContainer.Resolve<T>();

    [Fact]
    public async Task Service_clients_raise_the_exception_that_matches_the_servers_answer()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");

        // An error with a message: the message travels in a ResponseException.
        var missing = await Assert.ThrowsAsync<ResponseException>(() => Resolve<IViolationsServiceClient>().GetViolationDetailById("999999"));
        Assert.Equal("The violation was not found.", missing.Message);

        // 403: the association lacks the module.
        var config = (JObject)_app.Store.Table("associations").First(a => (int)a["AssociationID"] == 1)["Config"];
        // Turning off the directory widget for association 1 makes the server refuse directory
        // calls.
        config["DirectoryInfo"]["WidgetAvailable"] = false;
        await Assert.ThrowsAsync<AssociationAccessException>(() => Resolve<IDirectoryServiceClient>().GetAllDirectories());

        // 401: the signed-in login is no longer valid.
        _app.Store.Table("users").First(u => (int)u["WebLoginID"] == 101)["WebLoginID"] = 901;
        await Assert.ThrowsAsync<EmailPasswordException>(() => Resolve<IViolationsServiceClient>().GetViolationDetailById("1"));
    }

    [Fact]
    public async Task Handled_exceptions_show_their_message_log_to_the_server_and_changed_credentials_return_to_sign_in()
    {
        await _app.SignInAsync("jane.owner@example.com", "Maple#2026");
        var handler = Resolve<IExceptionHandlingService>();

        // A ResponseException's own message is shown as is.
        _app.Run(() => handler.HandleException(new ResponseException("The slot is already booked."), "Test.Response"));
        Assert.Equal("The slot is already booked.", _app.Phone.Dialogs.Top.Message);
        _app.Answer("OK");

        _app.Run(() => handler.HandleException(new InvalidOperationException("boom"), "Test.Unknown"));
        // Any other exception gets the generic message, not its own text.
        Assert.Equal("Something went wrong. Please try again.", _app.Phone.Dialogs.Top.Message);
        _app.Answer("OK");

        // Not shown, but still logged with its source.
        _app.Run(() => handler.HandleException(new InvalidOperationException("quiet"), "Test.Quiet", showMessage: false));
        // No dialog is open, so Top is null.
        Assert.Null(_app.Phone.Dialogs.Top);
        Assert.Contains(_app.Store.Table("exceptionlog"), e => (string)e["Source"] == "Test.Quiet");

        // On cellular data only, a lost connection asks for Wi-Fi.
        Connectivity.ConnectionProfiles = new[] { ConnectionProfile.Cellular };
        try
        {
            _app.Run(() => handler.HandleException(new ConnectionException(), "Test.Connection"));
            Assert.Equal("Wi-Fi Required", _app.Phone.Dialogs.Top.Title);
            _app.Answer("OK");
        }
        finally
        {
            Connectivity.ConnectionProfiles = new[] { ConnectionProfile.WiFi };
        }

        _app.Run(() => handler.HandleException(new EmailPasswordException(), "Test.Credentials"));
        Assert.Equal(SelviRo.Core.GlobalConstants.EmailPasswordErrorMessage, _app.Phone.Dialogs.Top.Message);
        _app.Answer("OK");
        // After OK, the app returns to the login page.
        Assert.Contains("[LoginPage]", _app.Screen());
    }
}
