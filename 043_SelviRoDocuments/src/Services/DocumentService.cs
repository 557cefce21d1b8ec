/*
 * Provides document data from two back ends. Folder contents come from a GET on api/Documents/{id}
 * through the API service, while single-document detail comes from the documents service client.
 * AutoMapper converts each response into the app's models.
 */
using AutoMapper;
using SelviRo.Core.Models;
using SelviRo.Core.Services;
using SelviRo.Core.ServiceClients;
using SelviRo.Documents.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using SelviRo.Documents.ServiceClients;
using SelviRo.Documents.DTOs;

namespace SelviRo.Documents.Services
{
    public class DocumentService : ServiceBase, IDocumentService
    {
        /// <summary>
        /// These three collaborators are injected through the constructor and are used by the two
        /// methods below.
        /// </summary>
        private readonly IDocumentsServiceClient _documentsServiceClient;
        private readonly IMapper _mapperService;
        private readonly IApiService _apiService;
        public DocumentService(IDocumentsServiceClient documentsServiceClient, IMapper mapperService, IUserDataService userDataService, IApiService apiService) : base(userDataService)
        {
            _documentsServiceClient = documentsServiceClient;
            _mapperService = mapperService;
            _apiService = apiService;
        }

        /// <summary>
        /// Gets the folders and files.
        /// </summary>
        /// <param name="id">id.</param>
        /// <returns>
        /// Rturns List of documents
        /// </returns>
        public async Task<List<DocumentChild>> GetFoldersAndFiles(string id)
        {
           // The id is placed directly into the path, so a null or empty id requests
           // "api/Documents/".
           var apiResponse = await _apiService.GetAsync<DocumentsResponse>($"api/Documents/{id}");
            // A null response yields an empty list instead of null, so callers can bind the result
            // directly.
            if (apiResponse is null)
            {
                return new List<DocumentChild>();
            }

            var fileList = _mapperService.Map<List<DocumentChild>>(apiResponse.Files);
            // Files are mapped first. The folders, sorted by FolderName, are then inserted at
            // index 0, so all folders come before the files, which keep the server's order. For
            // example, folders B and A with file x give A, B, x.
            fileList.InsertRange(0, _mapperService.Map<List<DocumentChild>>(apiResponse.Folders).OrderBy(x => x.FolderName).ToList());
           
            return fileList;
        }

        /// <summary>
        /// Gets the document detail.
        /// </summary>
        /// <param name="documentAttachmentId">documentAttachmentId.</param>
        /// <param name="documentId">documentId.</param>
        /// <returns>
        /// Returns the document
        /// </returns>
        public async Task<Document> GetDocumentDetail(string documentAttachmentId, string documentId)
        {
            var documentDetail = await _documentsServiceClient.GetDocumentDetail(documentAttachmentId, documentId);

            // The client result is mapped without a null check.
            return _mapperService.Map<Document>(documentDetail);
        }
    }
}
