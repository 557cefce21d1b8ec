/*
 * Declares fetching of all custom content or one document's content; CustomContentServiceClient
 * implements it.
 */
using System.Threading.Tasks;
using SelviRo.Core.DTOs;

namespace SelviRo.Common.ServiceClients
{
    public interface ICustomContentServiceClient
    {
        Task<CustomContentResponseDTO> GetAllCustomContentString();
        Task<CustomcontentByIDResponse> GetCustomContentByDocumentIdString(int documentId, string documentIdString, int associationId);
    }
}
