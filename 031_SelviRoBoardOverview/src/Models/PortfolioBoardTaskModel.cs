namespace SelviRo.BoardOverview.Models
{
    public class PortfolioBoardTaskModel
    {
        public string AssociationName { get; set; }
        public string Actionitem { get; set; }
        public string TaskCategory { get; set; }
        public string TaskDescription { get; set; }
    }
}
