using SelviRo.Core.ServiceClients;
using SelviRo.Documents.DTOs;
using System.Threading.Tasks;

namespace SelviRo.Documents.ServiceClients
{
    /// <summary>
    /// Contract for the document back-end calls. Each call returns the raw response DTO, and
    /// mapping into display models is done by the caller.
    /// </summary>
    public interface IDocumentsServiceClient 
    {
        /// <summary>
        /// Gets the all document folders.
        /// </summary>
        /// <returns>Document Folders</returns>
        Task<DocumentResponseDTO> GetAllDocumentFolders();
        
        /// <summary>
        /// Gets the all document folder files.
        /// </summary>
        /// <returns>all folder documnets</returns>
        Task<DocumentFilesResponseDTO> GetAllDocumentFolderFiles(string documentId);

        /// <summary>
        /// Gets the document detail.
        /// </summary>
        /// <returns>Document detail</returns>
        Task<DocumentAttachmentResponseDTO> GetDocumentDetail(string documentAttachmentId, string documentId);
    }
}
