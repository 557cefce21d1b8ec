/*
 * Defines the gallery data source: list folders, list one folder's photos by gallery ID, and fetch
 * one photo's detail.
 */
using SelviRo.Photos.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Photos.Services
{
    public interface IGalleryService
    {
        Task<IList<PhotoGallery>> GetGalleryFolders();
        Task<IList<Photo>> GetPhotosByGalleryID(string galleryId);
        Task<PhotoDetail> GetPhotoByID(string galleryId, string photoId);
    }
}
