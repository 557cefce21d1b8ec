/*
 * Same shape as ACCRequestAddDTO plus DescriptionHTMLForPDF, a second form of the description sent
 * to the PDF endpoint. UserVerficationDTO is created in the constructor, and AttachmentModel may
 * stay null.
 */
using SelviRo.Core.DTOs;
using SelviRo.Core.Models;
using System.Collections.ObjectModel;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestPDFAddDTO : IRequestDto
    {
        public ACCRequestPDFAddDTO()
        {
            UserVerficationDTO = new UserVerificationDTO();
        }
        public string RequestType { get; set; }
        public string Description { get; set; }
        public string DescriptionHTMLForPDF { get; set; }
        public UserVerificationDTO UserVerficationDTO { get; set; }
        public int UserID { get; set; }
        public ObservableCollection<AttachmentModel> AttachmentModel { get; set; }
    }
}
