/*
 * Calls three documents endpoints through the base class's Post helper. Each method wraps its
 * string arguments in a request DTO where the endpoint needs one, and returns the typed response
 * from Post without changing it.
 */
using SelviRo.Core.ServiceClients;
using SelviRo.Documents.DTOs;
using System;
using System.Threading.Tasks;

namespace SelviRo.Documents.ServiceClients
{
    public class DocumentsServiceClient : ServiceClientBase, IDocumentsServiceClient
    {
        /// <summary>
        /// Gets the all document folders.
        /// </summary>
        /// <returns>Document Folders</returns>
        public async Task<DocumentResponseDTO> GetAllDocumentFolders()
        {
            // The folder listing sends no request object, only the endpoint URL.
            var result = await Post<DocumentResponseDTO>(ServiceUrls.GetAllDocumentsFolders, true);
            return result;
        }
        
        /// <summary>
        /// Gets the all document folder files.
        /// </summary>
        /// <returns>all folder documnets</returns>
        public async Task<DocumentFilesResponseDTO> GetAllDocumentFolderFiles(string documentId)
        {
            // Only DocumentID is set, so UserVerficationDTO stays null in the request sent.
            var request = new DocumentFilesRequestDTO()
            {
                DocumentID = documentId
            };
            var result = await Post<DocumentFilesResponseDTO>(ServiceUrls.GetAllDocumentFolderFiles, request, true);
            return result;
        }
        
        /// <summary>
        /// Gets the document detail.
        /// </summary>
        /// <returns>Document detail</returns>
        public async Task<DocumentAttachmentResponseDTO> GetDocumentDetail(string documentAttachmentId, string documentId)
        {
            // Both ids are passed as given, with no null or empty checks, and UserVerficationDTO
            // is left unset.
            var request = new DocumentAttachmentRequestDTO()
            {
                DocumentAttachmentID = documentAttachmentId,
                DocumentID = documentId,
            };
            var result = await Post<DocumentAttachmentResponseDTO>(ServiceUrls.GetDocumentDetail, request, true);
            return result;
        }
    }
}
