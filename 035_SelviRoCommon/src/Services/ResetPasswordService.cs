/*
 * Turns reset criteria into a DTO that holds the email both as typed and as encrypted lower-case
 * text, then hands it to the reset service client and returns its UserDto reply.
 */
using System.Threading.Tasks;
using SelviRo.Common.DTOs.Login;
using SelviRo.Common.Models.Login;
using SelviRo.Common.ServiceClients;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;
using SelviRo.Common.Services.Login;
namespace SelviRo.Common.Services
{
    public class ResetPasswordService : ServiceBase, IResetPasswordService
    {

        IResetPasswordServiceClient _forgotPasswordServiceClient;
        IEncryptionService _encryptionService;

        public ResetPasswordService(IResetPasswordServiceClient forgotPasswordServiceClient, IEncryptionService encryptionService, IUserDataService userDataService)
            :base(userDataService)
        {
            _forgotPasswordServiceClient = forgotPasswordServiceClient;
            _encryptionService = encryptionService;
        }

        public async Task<UserDto> ResetPassword(ResetPasswordCriteria forgotCriteria)
        {
            // Null criteria return null before any encryption or network call.
            if (forgotCriteria is null)
            {
                return null;
            }

            var forgotDto = ToDto(forgotCriteria);
            // Lower-casing before encryption means upper-, lower- and mixed-case forms of the same
            // address encrypt from identical text; ToLower uses the current culture.
            forgotDto.EmailAddressResetPassword = _encryptionService.Encrypt(forgotCriteria.ResetEmail.ToLower());
            return await _forgotPasswordServiceClient.Password(forgotDto);
        }

        /// <summary>
        /// Copies only ResetEmail; ResetPassword fills the encrypted field afterwards.
        /// </summary>
        private static ResetPasswordCriteriaDto ToDto(ResetPasswordCriteria forgotCriteria)
        {
            return new ResetPasswordCriteriaDto
            {
                ResetEmail = forgotCriteria.ResetEmail
            };
        }
    }
}
