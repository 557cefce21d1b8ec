/*
 * Request payload naming the image link of a message file to download.
 */
namespace SelviRo.BoardOverview.Models
{
    public class DownLoadPortfolioBoardMessageFileRequestModel
    {
        public string ImageLinkId { get; set; }
    }
}
