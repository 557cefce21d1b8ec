namespace SelviRo.BoardOverview.Models
{
    public class PortfolioBoardTaskMessageRequestModel
    {
        public string PortfolioBoardTaskID { get; set; }
    }
}
