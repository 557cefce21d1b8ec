/*
 * Calls the three gallery endpoints of the remote service through the inherited Post method, each
 * with its path from ServiceUrls and true as the last argument. The folder call passes no request
 * object, while the photo calls each build a request DTO from their string arguments. Every method
 * returns what Post yields as its typed reply without inspecting it, leaving null checks and
 * mapping to GalleryService.
 */
using SelviRo.Core.ServiceClients;
using SelviRo.Photos.DTOs;
using System.Threading.Tasks;

namespace SelviRo.Photos.ServiceClients
{
    public class GalleryServiceClient : ServiceClientBase, IGalleryServiceClient
    {
        public async Task<WebPhotoGalleryResponseDTO> GetGalleryFolders()
        {
            // Uses the Post overload that takes no request object, so no request DTO is built for
            // this call.
            return await Post<WebPhotoGalleryResponseDTO>(ServiceUrls.GetAllFolderByAssociation, true);
        }

        public async Task<GalleryPhotosResponseDTO> GetPhotosByGalleryID(string galleryId)
        {
            var requestObj = new GalleryPhotosRequestDTO
            {
                GalleryID = galleryId,
            };
            // Only GalleryID is set; the reply type must match what this endpoint returns for Post
            // to produce it.
            return await Post<GalleryPhotosResponseDTO>(ServiceUrls.GetAllPhotosByGalleryID, requestObj, true);
        }
        public async Task<WebPhotoAttachmentDetailResponseDTO> GetPhotoByID(string galleryId, string photoId)
        {
            var requestObj = new WebPhotoAttachmentDetailRequestDTO
            {
                GalleryID = galleryId,
                PhotoID = photoId
            };
            // Both IDs are passed as given, with no check here for null or empty values.
            return await Post<WebPhotoAttachmentDetailResponseDTO>(ServiceUrls.GetPhotoByID, requestObj, true);
        }
    }
}
