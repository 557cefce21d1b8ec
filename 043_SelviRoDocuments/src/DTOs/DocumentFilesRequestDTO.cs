using SelviRo.Core.DTOs;

namespace SelviRo.Documents.DTOs
{
    /// <summary>
    /// Request body for the files in one folder, identified by DocumentID.
    /// </summary>
    public class DocumentFilesRequestDTO : IRequestDto
    {
        /// <summary>
        /// Gets or sets the document id.
        /// </summary>
        public string DocumentID { get; set; }

        /// <summary>
        /// Gets or sets the user verification DTO.
        /// </summary>
        public UserVerificationDTO UserVerficationDTO { get; set; }
    }
}
