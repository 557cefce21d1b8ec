namespace SelviRo.BoardOverview.Models
{
    using System;

    public class PortfolioBoardTaskRequestModel
    {
        public string OpenPendingTask { get; set; }
        public string CompletedTask { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
