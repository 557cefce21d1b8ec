using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Prism.Navigation;
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Host;
using SelviRo.Server;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xunit;

namespace SelviRo.Tests;

/// <summary>The tests that run the app share one App (Xamarin.Forms' Application is static): put them in this collection.</summary>
[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<AppFixture>
{
}

/// <summary>
/// The app as the host runs it: the server stand-in in-process on a free 127.0.0.1 port, the host's Forms platform,
/// its device stand-ins and `new App(initializer)`. Tests work the screen as a user does (Tap, Type, Item, Answer)
/// and assert on what it shows (Screen()); start each test with ResetAsync or SignInAsync.
/// </summary>
public sealed class AppFixture : IDisposable
{
    private static readonly int s_port = FreePort();
    private static readonly string s_dataDir = Path.Combine(Path.GetTempPath(), "selviro-tests-" + Guid.NewGuid().ToString("N"));
    private static int s_created;
    private readonly WebApplication _server;

    public AppFixture()
    {
        if (Interlocked.Exchange(ref s_created, 1) == 1)
        {
            throw new InvalidOperationException("The app starts once a test run: use [Collection(\"app\")] and this fixture.");
        }

        _server = ServerApp.Create(new[] { "--urls", $"http://127.0.0.1:{s_port}" });
        _server.StartAsync().GetAwaiter().GetResult();
        Store = _server.Services.GetRequiredService<Store>();
        Phone = new Phone();
        App = Phone.Start(() => new App(new PlatformInitializer(Phone.Dialogs)));
    }

    /// <summary>
    /// Points the app at the server and at its own data folder before any test touches AppConfig (which reads
    /// SELVIRO_API_URL once).
    /// </summary>
    [ModuleInitializer]
    internal static void PointTheAppAtTheServer()
    {
        Environment.SetEnvironmentVariable("SELVIRO_API_URL", $"http://127.0.0.1:{s_port}/MobileAPI/");
        Environment.SetEnvironmentVariable("SELVIRO_DATA_DIR", s_dataDir);
    }

    public App App { get; }

    /// <summary>The host's phone: screen, commands, dialogs.</summary>
    public Phone Phone { get; }

    /// <summary>The server's store, to assert on what the app sent.</summary>
    public Store Store { get; }

    /// <summary>The page the user sees.</summary>
    public Page Visible => FormsPlatform.Invoke(() => Host.Screen.Visible);

    /// <summary>
    /// A fresh start: the server holds its seed data again, open dialogs and popups are closed, the app's
    /// cached sign-in is cleared and it shows the login page, as after the user signs out.
    /// </summary>
    public async Task ResetAsync()
    {
        await Settle();
        Store.Reset();
        FormsPlatform.Invoke(() =>
        {
            Phone.Dialogs.CancelAll();
            foreach (var popup in Popup.OpenPopups.ToList())
            {
                popup.Dismiss(null);
            }

            AppCache.MenuItems = null;
            AppCache.CurrentUserVerificationDTO = null;
            AppCache.JALVEVOLogins = null;
            AppCache.IsRememberMe = false;
            AppCache.RememberedUsername = null;
            AppCache.RememberMe = null;
            AppCache.BiometricToken = null;
        });
        var navigation = (INavigationService)App.Container.Resolve(typeof(INavigationService));
        var result = await navigation.NavigateAsync($"/{PageNameConstants.NAMEOF_LOGIN_PAGE}",
            new NavigationParameters { { "LoggedOutFromApp", true } });
        if (!result.Success)
        {
            throw new InvalidOperationException($"The login page did not open: {result.Exception?.Message}");
        }

        await Settle();
        // An alert that the previous test's late work opened is not this test's.
        FormsPlatform.Invoke(Phone.Dialogs.CancelAll);
    }

    /// <summary>Resets, then signs in on the login page as a user does; fails unless the main tabs show.</summary>
    public async Task SignInAsync(string email, string password)
    {
        await ResetAsync();
        Type("Email", email);
        Type("Password", password);
        Tap("Sign In");
        // Sign-in runs several requests with work between them; wait for the tabs unless a dialog stops it.
        var deadline = DateTime.UtcNow.AddSeconds(20);
        bool signedIn;
        while (!(signedIn = FormsPlatform.Invoke(() => Host.Screen.Chain().Any(p => p is TabbedPage)))
               && Phone.Dialogs.Top == null && DateTime.UtcNow < deadline)
        {
            await Task.Delay(100);
            await Settle();
        }

        if (!signedIn)
        {
            throw new InvalidOperationException($"Sign-in as {email} did not reach the main tabs:{Environment.NewLine}{Screen()}");
        }
    }

    /// <summary>The view model of the page on screen (or of a page around it).</summary>
    public T ViewModel<T>() where T : class =>
        FormsPlatform.Invoke(() => Host.Screen.Chain().Select(p => p.BindingContext).OfType<T>().LastOrDefault())
        ?? throw new InvalidOperationException($"No page on screen has a {typeof(T).Name}.");

    /// <summary>Runs action on the UI thread, then waits until the app is quiet.</summary>
    public void Run(Action action)
    {
        FormsPlatform.Invoke(action);
        Phone.Settle();
    }

    public T Run<T>(Func<T> func)
    {
        var result = FormsPlatform.Invoke(func);
        Phone.Settle();
        return result;
    }

    /// <summary>Waits until nothing is pending on the UI thread and no HTTP request is in flight.</summary>
    public Task Settle() => Task.Run(() =>
    {
        if (!Phone.Settle())
        {
            throw new TimeoutException("The app did not settle in 30 s.");
        }
    });

    /// <summary>The screen's text, as the host prints it.</summary>
    public string Screen() => Phone.Show();

    public void Tap(string text) => Phone.Commands.Tap(text);

    public void Type(string field, string text) => Phone.Commands.Type(field, text);

    /// <summary>Taps the Nth item (from 1) of the lists on screen.</summary>
    public void Item(int number) => Phone.Commands.Item(number);

    /// <summary>Answers the open alert, action sheet, prompt or device request (a path for a picker).</summary>
    public void Answer(string text) => Phone.Commands.Answer(text);

    public void Pick(string picker, string item) => Phone.Commands.Pick(picker, item);

    public void Toggle(string name) => Phone.Commands.Toggle(name);

    public void Date(string name, DateTime date) => Phone.Commands.Date(name, date.ToString("yyyy-MM-dd"));

    /// <summary>The phone's back button.</summary>
    public void Back() => Phone.Commands.Back();

    public void Dispose()
    {
        _server.StopAsync().GetAwaiter().GetResult();
        try
        {
            System.IO.Directory.Delete(s_dataDir, true);
        }
        catch (IOException)
        {
        }
    }

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
