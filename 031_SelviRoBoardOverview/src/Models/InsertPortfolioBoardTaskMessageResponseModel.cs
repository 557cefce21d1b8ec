/*
 * Reports whether a message was saved and the identifier assigned to its note.
 */
namespace SelviRo.BoardOverview.Models
{
    public class InsertPortfolioBoardTaskMessageResponseModel
    {
        public bool Saved { get; set; }
        public string PortfolioBoardTaskNoteID { get; set; }
    }
}
