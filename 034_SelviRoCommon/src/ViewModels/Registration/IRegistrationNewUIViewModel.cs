using System.Windows.Input;

namespace SelviRo.Common.ViewModels.Registration
{
    /// <summary>
    /// What the registration page binds besides the form fields of its template.
    /// </summary>
    public interface IRegistrationNewUIViewModel
    {
        bool IsFormValid { get; }
        ICommand OnBackTapped { get; }
        ICommand OnSubmitTapped { get; }
        ICommand OnHelpTapped { get; }
    }
}
