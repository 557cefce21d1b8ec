/*
 * Signs in with the given criteria and reads or stores the remember-me setting.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Login;
using SelviRo.Core.Models.Accounts;

namespace SelviRo.Common.Services.Login
{
    public interface ILoginService
    {
        Task<bool> Login(LoginCriteria loginModel);
        RememberMe GetRememberMeSetting();
        void UpdateRememberMeSettings(RememberMe rememberMe);
    }
}
