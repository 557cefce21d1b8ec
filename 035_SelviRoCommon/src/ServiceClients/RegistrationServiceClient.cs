/*
 * Sends registration calls to the service. The lookups post only a URL and return the reply as is.
 * AddNewRegistration maps the form model to a request DTO with AutoMapper, fills defaults,
 * encrypts the contact fields with EncryptionService, and clears the membership opt-out fields
 * when membership is off. It then posts the DTO and maps the reply back to the form-facing
 * response type.
 */
using System;
using System.Threading.Tasks;
using AutoMapper;
using SelviRo.Common.Models.Registration;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;
using SelviRo.Core.Services;

namespace SelviRo.Common.ServiceClients
{
    public class RegistrationServiceClient : ServiceClientBase, IRegistrationServiceClient
    {
        /// <summary>
        /// AutoMapper instance from the constructor; it needs maps from
        /// RegistrationFormDetailsModel to RegistrationRequestDTO and from RegistrationResponseDTO
        /// to RegistrationDetailsResponse.
        /// </summary>
        readonly IMapper _mapper;
        public RegistrationServiceClient(IMapper mapper)
        {
            _mapper = mapper;
        }

        public async Task<StateListResponseDTO> GetStates()
        {

            return await Post<StateListResponseDTO>(ServiceUrls.StateListUrl);
        }


        public async Task<RegistrationDetailsResponse> AddNewRegistration(RegistrationFormDetailsModel request)
        {
            var newRegistrationRequestDto = _mapper.Map<RegistrationRequestDTO>(request);
            // Nullable opt-in flags default to false, so an unset choice is sent as a definite no
            // rather than null.
            newRegistrationRequestDto.ReceiveCorrespondenceByEmail = newRegistrationRequestDto.ReceiveCorrespondenceByEmail ?? false;
            newRegistrationRequestDto.ReceiveCorrespondenceByMail = newRegistrationRequestDto.ReceiveCorrespondenceByMail ?? false;
            // Phone numbers and the email are encrypted before posting, overwriting the mapped
            // plain values in place.
            newRegistrationRequestDto.HomePhone = EncryptionService.EncryptData(newRegistrationRequestDto.HomePhone);
            newRegistrationRequestDto.MobilePhone = EncryptionService.EncryptData(newRegistrationRequestDto.MobilePhone);
            newRegistrationRequestDto.WorkPhone = EncryptionService.EncryptData(newRegistrationRequestDto.WorkPhone);
            newRegistrationRequestDto.EmailAddress = EncryptionService.EncryptData(newRegistrationRequestDto.EmailAddress);
            // When the form's membership feature is off, all six opt-out fields are cleared so no
            // leftover values reach the service.
            if (!request.IsMembershipEnabled)
            {
                newRegistrationRequestDto.numMembershipListOptOut = null;
                newRegistrationRequestDto.dteMembershipListOptOutDate = null;
                newRegistrationRequestDto.txtMembershipListOptOutAddress1 = null;
                newRegistrationRequestDto.txtMembershipListOptOutAddress2 = null;
                newRegistrationRequestDto.txtMembershipListOptOutSignature = null;
                newRegistrationRequestDto.txtMembershipListOptOutEmailAddress = null;
            }
            var result = await Post<RegistrationRequestDTO, RegistrationResponseDTO>(ServiceUrls.RegistrationUrl, newRegistrationRequestDto);
            return _mapper.Map<RegistrationDetailsResponse>(result);
        }

        public async Task<DynamicRegistrationOptionsResponseDTO> GetDynamicRegistrationOptions()
        {

            return await Post<DynamicRegistrationOptionsResponseDTO>(ServiceUrls.DynamicRegistrationOption);
        }

        public async Task<AutoMatchMethodForRegistrationResponseDTO> AutoMatchMethodForRegistration(AutoMatchMethodForRegistrationRequestDTO request)
        {
            var result = await Post<AutoMatchMethodForRegistrationRequestDTO, AutoMatchMethodForRegistrationResponseDTO>(ServiceUrls.GetAutoMatchMethodForRegistration, request);
            return result;
        }
    }
}
