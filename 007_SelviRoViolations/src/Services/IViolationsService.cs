/*
 * Asynchronous operations for violations: list them, load one in detail, add a comment, and fetch
 * or add attachments by identifier.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelviRo.Core.Models;
using SelviRo.Violations.Models;

namespace SelviRo.Violations.Services
{
    public interface IViolationsService
    {
        Task<List<ViolationListModel>> GetAllViolationsList();
        Task<ViolationDetailResponseModel> GetViolationDetailByID(string violationID);
        Task<ViolationsNoteResponseModel> AddViolationComment(string violationID, string note);
        Task<ViolationsAttachmentDetails> GetViolationAttachment(string violationID, string violationAttachmentID);
        /// <summary>
        /// needEncryptWorkOrderID defaults to true when callers omit it; the result reports success
        /// as a bool.
        /// </summary>
        Task<bool> AddViolationAttachment(string ViolationID, AttachmentModel attachment, bool needEncryptWorkOrderID = true);
    }
}
