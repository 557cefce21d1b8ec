using System.Threading.Tasks;

namespace SelviRo.Core.Views
{
    /// <summary>
    /// Shows a short message over the app (each platform brings its own); the task completes
    /// after the given duration in milliseconds.
    /// </summary>
    public interface IToast
    {
        Task Show(string message, int duration);
    }
}
