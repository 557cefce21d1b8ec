/*
 * Request body for creating a request, carrying type, description, attachments and user ID.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using System.Collections.ObjectModel;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestAddDTO : IRequestDto
    {
        /// <summary>
        /// Creating UserVerficationDTO here means a new instance never starts with it null, while
        /// AttachmentModel stays null unless assigned, as in SaveTempACCRequest.
        /// </summary>
        public ACCRequestAddDTO()
        {
            UserVerficationDTO = new UserVerificationDTO();
        }
        public string RequestType { get; set; }
        public string Description { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
        public int UserID { get; set; }
        public ObservableCollection<AttachmentModel> AttachmentModel { get; set; }
    }
}
