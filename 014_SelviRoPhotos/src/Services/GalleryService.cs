/*
 * Turns replies from IGalleryServiceClient into the app's photo models. The two list methods start
 * from an empty list, map each reply entry with AutoMapper, and return that empty list when the
 * reply or its list is null, so callers never get null back. GetPhotoByID returns a PhotoDetail
 * from the parameterless constructor unless a reply arrives. None of the methods reads the
 * replies' validation or exception messages.
 */
using AutoMapper;
using SelviRo.Core.Services;
using SelviRo.Photos.ServiceClients;
using SelviRo.Photos.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Photos.Services
{
    public class GalleryService : ServiceBase, IGalleryService
    {
        private readonly IGalleryServiceClient _serviceClient;
        private readonly IMapper _mapper;
        /// <summary>
        /// userDataService is only handed on to ServiceBase; this class keeps just the client and
        /// the mapper.
        /// </summary>
        public GalleryService(IGalleryServiceClient galleryServiceClient, IUserDataService userDataService, IMapper mapper)
            : base(userDataService)
        {
            _serviceClient = galleryServiceClient;
            _mapper = mapper;

        }
        public async Task<IList<PhotoGallery>> GetGalleryFolders()
        {
            var photoGalleries = new List<PhotoGallery>();
            var response = await _serviceClient.GetGalleryFolders();
            if (response != null && response.WebPhotoGalleryDTO != null)
            {
                foreach (var item in response.WebPhotoGalleryDTO)
                {
                    // An AutoMapper map from WebPhotoGalleryDTO to PhotoGallery must be
                    // configured, otherwise Map throws and the whole call fails.
                    var photoGallery = _mapper.Map<PhotoGallery>(item);
                    photoGalleries.Add(photoGallery);
                }
            }
            return photoGalleries;
        }
        public async Task<IList<Photo>> GetPhotosByGalleryID(string galleryId)
        {
            var photos = new List<Photo>();
            var response = await _serviceClient.GetPhotosByGalleryID(galleryId);
            if (response != null && response.LstWebPhotoDTO != null)
            {
                foreach (var item in response.LstWebPhotoDTO)
                {
                    // Likewise needs a configured map from WebPhotoDTO to Photo; entries keep the
                    // order the service sent.
                    var photo = _mapper.Map<Photo>(item);
                    photos.Add(photo);
                }
            }
            return photos;
        }

        public async Task<PhotoDetail> GetPhotoByID(string galleryId, string photoId)
        {
            PhotoDetail photoDetail = new PhotoDetail();
            var response = await _serviceClient.GetPhotoByID(galleryId, photoId);
            if (response != null)
            {
                // Fields of a non-null reply pass through unchanged even when null, so a reply
                // holding only ExceptionMessages yields a PhotoDetail built from two null values.
                photoDetail = new PhotoDetail(response.AttachmentToBase64String, response.Filename);
            }
            return photoDetail;
        }
    }
}
