/*
 * Declares asynchronous lookups for a folder's child entries by id, and for one document's details
 * by attachment id and document id.
 */
using SelviRo.Core.Services;
using SelviRo.Documents.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelviRo.Documents.Services
{
    public interface IDocumentService
    {
        Task<List<DocumentChild>> GetFoldersAndFiles(string id);
        Task<Document> GetDocumentDetail(string documentAttachmentId, string documentId);
    }
}
