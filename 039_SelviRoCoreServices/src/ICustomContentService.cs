/*
 * Declares fetching all custom content, and fetching one item by document id, document id string
 * and association id.
 */
using System.Threading.Tasks;
using SelviRo.Core.Models;

namespace SelviRo.Core.Services
{
    public interface ICustomContentService
    {
        public Task<CustomContentResponseModel> GetAllCustomContentString();
        public Task<CustomcontentByIDResponseModel> GetCustomContentByDocumentIdString(int documentId,string documentIdString, int associationId);

    }
}
