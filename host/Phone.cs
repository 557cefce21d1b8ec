// Plays the phone's part: the phone itself. It sets up Xamarin.Forms (FormsPlatform), its dialogs and screen,
// starts the app on the UI thread as a phone does, and waits until the app is quiet (nothing pending on the UI
// thread, no HTTP request in flight, the pages on screen told so).
using System;
using System.Threading;
using SelviRo.Host.Devices;
using Xamarin.Forms;

namespace SelviRo.Host
{
    public sealed class Phone
    {
        public Phone()
        {
            FormsPlatform.Init();
            Dialogs = new Dialogs();
            Dialogs.Attach();
            Screen = new Screen(Dialogs);
            Commands = new Commands(this);
        }

        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);

        public Dialogs Dialogs { get; }

        public Screen Screen { get; }

        public Commands Commands { get; }

        /// <summary>True once the user has left the app (back at its first page, or quit).</summary>
        public bool HasQuit { get; internal set; }

        /// <summary>Creates the app on the UI thread, starts it and waits until it is quiet.</summary>
        public T Start<T>(Func<T> createApp) where T : Application
        {
            var app = FormsPlatform.Invoke(createApp);
            // The phone's push service hands the app its device token once the device is registered.
            SelviRo.Common.Services.AccountService.CacheDeviceToken("host-push-" + Environment.MachineName.ToLowerInvariant());
            FormsPlatform.Invoke(app.SendStart);
            Settle();
            return app;
        }

        /// <summary>
        /// Waits until the UI thread is idle, no HTTP request is in flight and the pages on screen have been
        /// told (appearing/disappearing); false when timeout (default 30 s) passes first.
        /// </summary>
        public bool Settle(TimeSpan? timeout = null)
        {
            var deadline = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(30));
            while (DateTime.UtcNow < deadline)
            {
                if (!FormsPlatform.WaitUntilQuiet(Quiet, deadline - DateTime.UtcNow))
                {
                    return false;
                }

                // A request that just ended is often followed by work off the UI thread and the next request.
                if (Network.InFlight > 0 || DateTime.UtcNow - Network.LastActivity < Quiet)
                {
                    while ((Network.InFlight > 0 || DateTime.UtcNow - Network.LastActivity < Quiet) && DateTime.UtcNow < deadline)
                    {
                        Thread.Sleep(10);
                    }

                    continue;
                }

                if (!FormsPlatform.Invoke(Screen.SyncPages))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>The screen's text now.</summary>
        public string Show() => FormsPlatform.Invoke(Screen.Render);
    }
}
