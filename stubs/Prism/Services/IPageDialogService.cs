// Stand-in for Prism's page dialog service: alerts shown over the app's main page.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);

        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }
}

namespace Prism.Services.Dialogs
{
    /// <summary>Shows the alerts on Application.Current.MainPage.</summary>
    public class PageDialogService : IPageDialogService
    {
        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton) =>
            Application.Current.MainPage.DisplayAlert(title, message, acceptButton, cancelButton);

        public Task DisplayAlertAsync(string title, string message, string cancelButton) =>
            Application.Current.MainPage.DisplayAlert(title, message, cancelButton);
    }
}
