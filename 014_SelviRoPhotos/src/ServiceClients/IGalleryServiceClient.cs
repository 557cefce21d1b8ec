/*
 * Contract for the gallery calls that GalleryService depends on, so another client can be injected
 * in place of GalleryServiceClient.
 */
using SelviRo.Photos.DTOs;
using System.Threading.Tasks;

namespace SelviRo.Photos.ServiceClients
{
    public interface IGalleryServiceClient
    {
        Task<WebPhotoGalleryResponseDTO> GetGalleryFolders();

        Task<GalleryPhotosResponseDTO> GetPhotosByGalleryID(string galleryId);

        Task<WebPhotoAttachmentDetailResponseDTO> GetPhotoByID(string galleryId, string photoId);
    }
}
