namespace SelviRo.BoardOverview.Models
{
    using System.Collections.Generic;
    using Xamarin.Forms;

    
    public class PortfolioBoardTaskResponseModel
    {
        public List<PortfolioBoardTaskDetailResponseModel> ListPortfolioBoardTaskDetailResponsemodel { get; set; }
    }

}
