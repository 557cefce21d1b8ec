/*
 * Registers the photo gallery feature. Two convention maps turn web DTOs into gallery and photo
 * models, and the photo list and single-photo pages are bound for navigation. The gallery service,
 * its client and a named menu builder are registered, and each step ends with the base call.
 */
using SelviRo.Photos.DTOs;
using SelviRo.Photos.Models;
using SelviRo.Photos.ServiceClients;
using SelviRo.Photos.Services;
using SelviRo.Photos.ViewModels;
using SelviRo.Photos.Views;
using SelviRo.Core;
using SelviRo.Core.Services;
using Prism.Ioc;

namespace SelviRo.Modules
{
    public class PhotosModule : VelberelModuleBase
    {
        public override void RegisterMappings(AutoMapper.IMapperConfigurationExpression expression)
        {
            expression.CreateMap<WebPhotoGalleryDTO, PhotoGallery>();
            expression.CreateMap<WebPhotoDTO, Photo>();
            base.RegisterMappings(expression);
        }
        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<PhotoPage, PhotoViewModel>();
            registry.RegisterForNavigation<PhotosPage, PhotosViewModel>();
            base.RegisterNavigation(registry);
        }
        public override void RegisterServices(IContainerRegistry registry)
        {
            // The "PhotosMenuBuilder" name keeps this builder apart from other modules'
            // IMenuBuilder entries.
            registry.Register<IMenuBuilder, PhotosMenuBuilder>("PhotosMenuBuilder");
            registry.Register<IGalleryService, GalleryService>();
            registry.Register<IGalleryServiceClient, GalleryServiceClient>();
            base.RegisterServices(registry);
        }
    }
}
