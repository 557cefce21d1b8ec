/*
 * One note on a work order, with its date kept as a string.
 */
namespace SelviRo.WorkOrder.DTOs
{
    public class WorkOrderRequestNote
    {
        public string NoteDate { get; set; }
        public string Note { get; set; }
        public string WorkOrderID { get; set; }
    }
}
