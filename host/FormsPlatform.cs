// Plays the phone's part: Xamarin.Forms without a native platform. It gives Forms a UI thread of its own (a thread
// working through a queue, with a SynchronizationContext so awaits come back to it), timers, device facts (an Android
// phone) and the system resources a platform would provide.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SelviRo.Host
{
    /// <summary>
    /// Init has to run before Invoke or WaitUntilQuiet, since both go through s_ui; IsUiThread just
    /// reports false until then.
    /// </summary>
    public static class FormsPlatform
    {
        /// <summary>
        /// Set once by Init and never replaced; its being non-null is also the sign that Init has
        /// already run.
        /// </summary>
        private static UiThread s_ui;

        /// <summary>Sets up Xamarin.Forms once: platform services with their UI thread, device info, idiom, system resources.</summary>
        public static void Init()
        {
            // A second Init returns here, so Forms keeps the first UiThread and its queue instead
            // of getting another thread.
            if (s_ui != null)
            {
                return;
            }

            // The thread is built before PlatformServices because the services post timer ticks
            // and BeginInvokeOnMainThread work onto it.
            s_ui = new UiThread();
            Device.PlatformServices = new PlatformServices(s_ui);
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            // Forms looks this provider up through DependencyService to fill the Device.Styles
            // keys with the sizes set in GetSystemResources.
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResourcesProvider());
        }

        /// <summary>Runs action on the UI thread and waits for it (inline when already there); its exception is rethrown.</summary>
        public static void Invoke(Action action) => s_ui.Invoke(action);

        /// <summary>
        /// The lambda writes into the captured local; s_ui.Invoke blocks until the lambda has run,
        /// so when this returns, result holds func's value, or the call has already rethrown func's
        /// exception.
        /// </summary>
        public static T Invoke<T>(Func<T> func)
        {
            T result = default;
            s_ui.Invoke(() => result = func());
            return result;
        }

        /// <summary>
        /// Waits until the UI thread's queue has been empty and idle for settle (default 100 ms), or timeout passes
        /// (default 30 s). False on timeout. Timers count only once they fire.
        /// </summary>
        public static bool WaitUntilQuiet(TimeSpan? settle = null, TimeSpan? timeout = null) =>
            s_ui.WaitUntilQuiet(settle ?? TimeSpan.FromMilliseconds(100), timeout ?? TimeSpan.FromSeconds(30));

        /// <summary>True on the UI thread.</summary>
        public static bool IsUiThread => s_ui != null && s_ui.IsCurrent;

        /// <summary>
        /// Also serves as the SynchronizationContext installed on its own thread, so an await begun
        /// on the UI thread resumes through Post and lands back in the same queue.
        /// </summary>
        private sealed class UiThread : SynchronizationContext
        {
            /// <summary>
            /// An unbounded queue for the single thread; Add never blocks the caller.
            /// </summary>
            private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
            private readonly Thread _thread;
            /// <summary>
            /// Count of actions posted but not yet finished, the running one included;
            /// WaitUntilQuiet reads it to judge idleness.
            /// </summary>
            private int _pending;

            public UiThread()
            {
                // A background thread, so it does not keep the process alive once Main returns.
                _thread = new Thread(Run) { IsBackground = true, Name = "UI" };
                _thread.Start();
            }

            public bool IsCurrent => Thread.CurrentThread == _thread;

            private void Run()
            {
                // Installed on the thread itself, so code running here sees this object as
                // SynchronizationContext.Current.
                SetSynchronizationContext(this);
                // Blocks while the queue is empty and runs actions one at a time, in the order
                // they were posted.
                foreach (var action in _queue.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        // On a phone this would end the app; here it is reported and the UI thread goes on.
                        Console.Error.WriteLine($"Unhandled exception on the UI thread: {ex}");
                    }
                    finally
                    {
                        // Decremented in finally, so a throwing action still stops counting as
                        // pending; otherwise WaitUntilQuiet would wait out its whole timeout.
                        Interlocked.Decrement(ref _pending);
                    }
                }
            }

            public void Post(Action action)
            {
                // Incremented before the action is queued, so there is never a moment when work is
                // queued but the count still reads zero.
                Interlocked.Increment(ref _pending);
                _queue.Add(action);
            }

            /// <summary>
            /// Adapts the framework's callback form to the queue, so posted continuations count in
            /// _pending like any other work.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

            /// <summary>
            /// Send has to finish before it returns, so it goes through Invoke, which runs inline
            /// on the UI thread and blocks on any other thread.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

            /// <summary>
            /// Returns itself, so every copy feeds the same queue and thread.
            /// </summary>
            public override SynchronizationContext CreateCopy() => this;

            public void Invoke(Action action)
            {
                // Running inline on the UI thread is needed: posting and then waiting would block
                // the only thread that can run the action.
                if (IsCurrent)
                {
                    action();
                    return;
                }

                Exception error = null;
                // The event is disposed only after Wait returns, and by then the posted wrapper
                // has already called Set.
                using (var done = new ManualResetEventSlim())
                {
                    Post(() =>
                    {
                        try
                        {
                            action();
                        }
                        catch (Exception ex)
                        {
                            // Captured here instead of reaching Run's handler, so the exception
                            // goes back to the caller rather than only being printed.
                            error = ex;
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                }

                if (error != null)
                {
                    // Rethrows with the original stack trace kept, so the caller sees where the
                    // action failed.
                    ExceptionDispatchInfo.Capture(error).Throw();
                }
            }

            /// <summary>
            /// Example with settle 100 ms: each 10 ms poll that sees pending work resets
            /// quietSince, and true comes at the first poll at least 100 ms after the last busy
            /// one. quietSince starts at the call, so even an idle thread takes a full settle
            /// period. If work keeps coming until the deadline, the result is false.
            /// </summary>
            public bool WaitUntilQuiet(TimeSpan settle, TimeSpan timeout)
            {
                var deadline = DateTime.UtcNow + timeout;
                var quietSince = DateTime.UtcNow;
                while (DateTime.UtcNow < deadline)
                {
                    if (Volatile.Read(ref _pending) > 0)
                    {
                        quietSince = DateTime.UtcNow;
                    }
                    else if (DateTime.UtcNow - quietSince >= settle)
                    {
                        return true;
                    }

                    Thread.Sleep(10);
                }

                return false;
            }
        }

        private sealed class PlatformServices : IPlatformServices
        {
            /// <summary>
            /// A single HttpClient shared by every instance for GetStreamAsync.
            /// </summary>
            private static readonly HttpClient s_http = new HttpClient();
            private readonly UiThread _ui;
            /// <summary>
            /// Keeps each scheduled timer referenced until it stops; a System.Threading.Timer with
            /// no reference left can be collected before it fires.
            /// </summary>
            private readonly HashSet<Timer> _timers = new HashSet<Timer>();

            public PlatformServices(UiThread ui)
            {
                _ui = ui;
            }

            /// <summary>
            /// Forms checks this to decide whether it must marshal a call; every thread except the
            /// UI thread has to.
            /// </summary>
            public bool IsInvokeRequired => !_ui.IsCurrent;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            /// <summary>
            /// Reported as Android, so Device.RuntimePlatform checks and OnPlatform values take
            /// their Android branch.
            /// </summary>
            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Goes through the counted queue, so work Forms schedules keeps WaitUntilQuiet waiting
            /// until it has run.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => _ui.Post(action);

            /// <summary>Calls callback on the UI thread after each interval until it returns false.</summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                // Declared before it is assigned so the callback can refer to its own timer.
                Timer timer = null;
                // The one-argument Timer constructor leaves the timer stopped, so it cannot fire
                // before the variable is assigned; the tick only posts, and the callback itself
                // runs on the UI thread.
                timer = new Timer(_ => _ui.Post(() =>
                {
                    var again = false;
                    try
                    {
                        again = callback();
                    }
                    finally
                    {
                        // One-shot rescheduling: the next tick is set only after the callback
                        // returns, so ticks never overlap and a slow callback delays the next tick
                        // instead of queuing several. If the callback throws, again stays false
                        // and the timer is stopped and disposed.
                        if (again)
                        {
                            timer.Change(interval, Timeout.InfiniteTimeSpan);
                        }
                        else
                        {
                            // Removal runs on the UI thread while StartTimer can be called from
                            // any thread, so both sides take the lock.
                            lock (_timers)
                            {
                                _timers.Remove(timer);
                            }

                            timer.Dispose();
                        }
                    }
                }));
                lock (_timers)
                {
                    _timers.Add(timer);
                }

                // The first interval starts only after the timer is tracked in _timers.
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }

            public Ticker CreateTicker() => new UiTicker(this);

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                {
                    // The 16-byte digest as hex with the separators removed, in lower case: 32
                    // characters.
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", string.Empty).ToLowerInvariant();
                }
            }

            /// <summary>
            /// A fixed size for each named size whatever the element type; any value not listed
            /// falls back to 14, the same as Small.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Header: return 96;
                    case NamedSize.Subtitle: return 16;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            /// <summary>
            /// There is no platform palette, so every name gives Color.Default.
            /// </summary>
            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => s_http.GetStreamAsync(uri);

            /// <summary>
            /// A new wrapper on each call; all of them share the same root folder.
            /// </summary>
            public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage();

            /// <summary>A phone opens the URI in another app; here it is printed.</summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine($"[open] {uri}");

            /// <summary>
            /// Only printed; the process keeps running.
            /// </summary>
            public void QuitApplication() => Console.WriteLine("[quit]");

            /// <summary>No native controls measure here: a view asks for the constraint's width (at most a line) and one line.</summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(double.IsInfinity(widthConstraint) ? 100 : widthConstraint, Math.Min(heightConstraint, 20)));
        }

        /// <summary>Animation frames on the UI thread, about 60 a second while enabled.</summary>
        private sealed class UiTicker : Ticker
        {
            private readonly PlatformServices _services;
            /// <summary>
            /// Each EnableTimer takes a new number; a timer keeps firing only while its number is
            /// still the current one.
            /// </summary>
            private int _generation;

            public UiTicker(PlatformServices services)
            {
                _services = services;
            }

            protected override void EnableTimer()
            {
                // Example: enable (1), disable (2), enable (3): the first timer sees 3 at its next
                // tick and stops, and only the timer holding 3 goes on sending frames.
                var generation = Interlocked.Increment(ref _generation);
                // 16 ms per tick gives about 60 frames a second (1000 / 16 = 62.5), a little fewer
                // in practice, because each next tick is scheduled only after the callback
                // finishes.
                _services.StartTimer(TimeSpan.FromMilliseconds(16), () =>
                {
                    if (generation != Volatile.Read(ref _generation))
                    {
                        return false;
                    }

                    SendSignals();
                    return true;
                });
            }

            /// <summary>
            /// Stopping is lazy: the running timer ends at its next tick, when it sees that the
            /// number has moved on.
            /// </summary>
            protected override void DisableTimer() => Interlocked.Increment(ref _generation);
        }

        /// <summary>The screen of a common Android phone.</summary>
        private sealed class PhoneInfo : DeviceInfo
        {
            public PhoneInfo()
            {
                // Portrait from the start; nothing in this class changes it.
                CurrentOrientation = DeviceOrientation.Portrait;
            }

            public override Size PixelScreenSize => new Size(1080, 1920);

            /// <summary>
            /// The pixel size divided by the scaling factor: 1080 / 2.625 ≈ 411.4 and 1920 / 2.625
            /// ≈ 731.4, rounded down.
            /// </summary>
            public override Size ScaledScreenSize => new Size(411, 731);

            public override double ScalingFactor => 2.625;
        }

        /// <summary>The Device.Styles text styles a platform provides.</summary>
        private sealed class SystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// Each entry is a Label style that sets only FontSize; Title, Subtitle, Body and
            /// Caption use the same sizes GetNamedSize returns for those names.
            /// </summary>
            public IResourceDictionary GetSystemResources()
            {
                var resources = new ResourceDictionary();
                void Add(string key, double fontSize) =>
                    resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = fontSize } } };
                Add(Device.Styles.TitleStyleKey, 24);
                Add(Device.Styles.SubtitleStyleKey, 16);
                Add(Device.Styles.BodyStyleKey, 16);
                Add(Device.Styles.CaptionStyleKey, 12);
                Add(Device.Styles.ListItemTextStyleKey, 16);
                Add(Device.Styles.ListItemDetailTextStyleKey, 14);
                return resources;
            }
        }

        /// <summary>The app's store for Forms (image cache) in a folder under the user's local app data.</summary>
        private sealed class FolderStorage : IIsolatedStorageFile
        {
            /// <summary>
            /// The root depends only on the machine user, so every run uses the same folder.
            /// </summary>
            private static readonly string s_root =
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelviRo.Host", "forms");

            /// <summary>
            /// Every path Forms hands in is joined under s_root.
            /// </summary>
            private static string Full(string path) => Path.Combine(s_root, path);

            public Task CreateDirectoryAsync(string path)
            {
                System.IO.Directory.CreateDirectory(Full(path));
                return Task.CompletedTask;
            }

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(System.IO.Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

            /// <summary>
            /// The three-argument form opens with FileShare.Read.
            /// </summary>
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            {
                // The parent folder is created first, so opening a new file in a folder Forms has
                // not made yet does not fail.
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
                return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
            }
        }
    }
}
