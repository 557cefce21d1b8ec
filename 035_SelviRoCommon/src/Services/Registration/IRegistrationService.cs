/*
 * Loads the state list and the dynamic registration options, submits a registration, and looks up
 * the auto-match method from an account number and last name, with tenant optional.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Common.Models.Registration;
using SelviRo.Core.Models;

namespace SelviRo.Common.Services.Registration
{
    public interface IRegistrationService
    {
        Task<List<StateModel>> GetStates();
        Task<RegistrationDetailsResponse> AddNewRegistration(RegistrationFormDetailsModel request);
        Task<DynamicRegistrationOptionsResponseDTO> GetDynamicRegistrationOptions();
        Task<AutoMatchMethodForRegistrationResponseDTO> AutoMatchMethodForRegistration(string accountNumber, string lastName, bool isTenant = false);
    }
}
