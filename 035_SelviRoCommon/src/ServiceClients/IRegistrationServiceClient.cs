/*
 * Declares registration calls: the state list, submitting a registration form, dynamic
 * registration options and auto-match for registration; RegistrationServiceClient implements it.
 */
using System.Threading.Tasks;
using SelviRo.Common.Models.Registration;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.ServiceClients
{
    public interface IRegistrationServiceClient
    {
        Task<StateListResponseDTO> GetStates();
        Task<RegistrationDetailsResponse> AddNewRegistration(RegistrationFormDetailsModel request);
        Task<DynamicRegistrationOptionsResponseDTO> GetDynamicRegistrationOptions();
        Task<AutoMatchMethodForRegistrationResponseDTO> AutoMatchMethodForRegistration(AutoMatchMethodForRegistrationRequestDTO request);
    }
}
