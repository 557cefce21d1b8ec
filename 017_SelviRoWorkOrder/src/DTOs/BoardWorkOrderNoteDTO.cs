/*
 * One work order note; Date is a string, so it passes through as received with no date formatting.
 */
namespace SelviRo.WorkOrder.DTOs
{
    public class BoardWorkOrderNoteDTO
    {
        public int numWorkOrderNotesID { get; set; }
        public int numWorkOrderID { get; set; }
        public string Date { get; set; }
        public string Note { get; set; }
        public int? numPublic { get; set; }
        public int? numUserID { get; set; }
    }
}
