/*
 * Declares a biometric availability check and an authentication call that returns a
 * BiometricResult.
 */
using System.Threading.Tasks;
using SelviRo.Core.Models;

namespace SelviRo.Core.Services
{
    public interface IBiometricLoginService
    {
        Task<bool> IsAvailable();
        Task<BiometricResult> Authenticate(bool showSuccess = false);
    }
}
