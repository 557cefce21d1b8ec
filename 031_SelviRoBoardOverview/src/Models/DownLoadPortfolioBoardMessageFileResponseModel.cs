/*
 * Response payload carrying the downloaded message file as one attachment model.
 */
using SelviRo.Core.Models;

namespace SelviRo.BoardOverview.Models
{
    public class DownLoadPortfolioBoardMessageFileResponseModel
    {
        public AttachmentModel Attachmentmodel { get; set; }
    }
}
