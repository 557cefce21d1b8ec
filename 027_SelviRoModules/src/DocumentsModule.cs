/*
 * Adds the documents feature. AutoMapper maps turn file and folder records into one list-item type
 * and turn an attachment response into a document holding raw bytes. The module also registers two
 * page routes, a named menu builder, and transient service bindings.
 */
using AutoMapper;
using SelviRo.Core;
using SelviRo.Core.Services;
using SelviRo.Documents.DTOs;
using SelviRo.Documents.Models;
using SelviRo.Documents.ServiceClients;
using SelviRo.Documents.Services;
using SelviRo.Documents.ViewModels;
using SelviRo.Documents.Views;
using Prism.Ioc;
using System;

namespace SelviRo.Modules
{
    public class DocumentsModule : VelberelModuleBase
    {
        public override void RegisterMappings(IMapperConfigurationExpression expression)
        {
            // Files and folders both map to DocumentChild, and in each map DocTypeId becomes
            // DocumentId. This map sets no IsFolder rule, while the folder map below fixes
            // IsFolder to true, which lets callers tell the two kinds apart.
            expression.CreateMap<DocFile, DocumentChild>()
                .ForMember(tar => tar.DocumentId, act => act.MapFrom(src => src.DocTypeId))
                .ForMember(tar => tar.FileName, act => act.MapFrom(src => src.Description))
                .ForMember(tar => tar.FileSize, act => act.MapFrom(src => src.Size))
                .ForMember(tar => tar.FileCreatedDate, act => act.MapFrom(src => src.CreatedDate));

            expression.CreateMap<DocFolder, DocumentChild>()
                .ForMember(tar => tar.DocumentId, act => act.MapFrom(src => src.DocTypeId))
                .ForMember(tar => tar.FolderName, act => act.MapFrom(src => src.FolderName))
                .ForMember(tar => tar.IsFolder, act => act.MapFrom(_ => true));

            expression.CreateMap<DocumentAttachmentResponseDTO, Document>()
                .ForMember(tar => tar.DocumentId, act => act.MapFrom(src => src.DocumentID))
                .ForMember(tar => tar.FileName, act => act.MapFrom(src => src.DocumentFileName))
                .ForMember(tar => tar.SaveAsFileName, act => act.MapFrom(src => src.DocumentSaveAs))
                .ForMember(tar => tar.Attachment, act => act.MapFrom(src => Convert.FromBase64String(src.AttachmentToBase64String)));

            base.RegisterMappings(expression);
        }

        public override void RegisterNavigation(IContainerRegistry registry)
        {
            registry.RegisterForNavigation<DocumentsPage, DocumentsViewModel>();
            registry.RegisterForNavigation<DocumentDetailsPage, DocumentDetailsViewModel>();

            base.RegisterNavigation(registry);
        }


        public override void RegisterServices(IContainerRegistry registry)
        {
            registry.Register<IMenuBuilder, DocumentMenuBuilder>("DocumentMenuBuilder");

            registry.Register<IDocumentsServiceClient, DocumentsServiceClient>();

            registry.Register<IDocumentService, DocumentService>();

            base.RegisterServices(registry);
        }
    }
}
