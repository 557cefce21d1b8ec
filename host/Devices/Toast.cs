// Plays the phone's part (029's ToastRenderer): a toast is printed on the screen. It completes at once, so a
// script need not wait out its duration.
using System;
using System.Threading.Tasks;
using SelviRo.Core.Views;

namespace SelviRo.Host.Devices
{
    public class Toast : IToast
    {
        public Task Show(string message, int duration)
        {
            Console.WriteLine($"[toast] {message}");
            return Task.CompletedTask;
        }
    }
}
