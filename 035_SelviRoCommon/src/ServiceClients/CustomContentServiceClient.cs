/*
 * Fetches custom content, either all of it or one document's content for an association, each
 * through a single ServiceClientBase Post to a ServiceUrls address; the single-document call wraps
 * its arguments in a CustomcontentByIDRequest before posting.
 */
using System.Threading.Tasks;
using SelviRo.Core.DTOs;
using SelviRo.Core.ServiceClients;

namespace SelviRo.Common.ServiceClients
{
    public class CustomContentServiceClient : ServiceClientBase, ICustomContentServiceClient
    {
        public async Task<CustomContentResponseDTO> GetAllCustomContentString()
        {
            return await Post<CustomContentResponseDTO>(ServiceUrls.GetAllCustomContentUrl);
        }

        public async Task<CustomcontentByIDResponse> GetCustomContentByDocumentIdString(int documentId, string documentIdString, int associationId)
        {
            return await Post<CustomcontentByIDResponse>(ServiceUrls.GetCustomContentDataByIdUrl, new CustomcontentByIDRequest { DocumentIDString = documentIdString, AssociationID = associationId });
        }
    }
}
