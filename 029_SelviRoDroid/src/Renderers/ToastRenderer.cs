/*
 * Shows a short toast for any duration value, then waits duration milliseconds before the returned
 * task completes.
 */
using System.Threading.Tasks;
using Android.Widget;
using SelviRo.Core.Views;

namespace SelviRo.Droid.Renderers
{
    public class ToastRenderer : IToast
    {
        public async Task Show(string message, int duration)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short)?.Show();
            await Task.Delay(duration);
        }
    }
}
