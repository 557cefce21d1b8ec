/*
 * Declares success checks for several response types. ServiceBase implements each one by requiring
 * IsIt.NullOrEmpty to hold for both the exception messages and the validation messages.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;

namespace SelviRo.Core.Services
{
    public interface IResponseService
    {
        bool GetIfRequestWasSuccessful(SendMessageResponseDto sendMessageResponseDto);
        bool GetIfRequestWasSuccessful(ServiceResponseDto serviceResponseDto);
        bool GetIfRequestWasSuccessful(IResponseDTO serviceResponseDto);

        bool GetIfRequestWasSuccessful(IResponseModel response);

    }
}
