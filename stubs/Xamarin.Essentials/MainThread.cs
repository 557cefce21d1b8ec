// Stand-in for the Xamarin.Essentials package (the served 1.8.1 throws off a device in every call the app makes): runs work on the Forms UI
// thread of the host (Device.BeginInvokeOnMainThread); on that thread, or with no Forms platform set, the
// work runs at once on the calling thread.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        static bool MustPost
        {
            get
            {
                try
                {
                    return Device.PlatformServices != null && Device.IsInvokeRequired;
                }
                catch (InvalidOperationException)
                {
                    return false; // no Forms platform
                }
            }
        }

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (MustPost)
                Device.BeginInvokeOnMainThread(action);
            else
                action();
        }

        public static Task InvokeOnMainThreadAsync(Action action) =>
            InvokeOnMainThreadAsync(() =>
            {
                action();
                return true;
            });

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) =>
            InvokeOnMainThreadAsync(() => Task.FromResult(func()));

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) =>
            InvokeOnMainThreadAsync(async () =>
            {
                await funcTask().ConfigureAwait(false);
                return true;
            });

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            if (!MustPost)
            {
                try
                {
                    return funcTask();
                }
                catch (Exception e)
                {
                    return Task.FromException<T>(e);
                }
            }

            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    done.SetResult(await funcTask());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }
    }
}
