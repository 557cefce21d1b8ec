/*
 * One work-order note with its type and date kept as text, usable wherever the core note type is
 * expected.
 */
using SelviRo.Core.Models;

namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderNote : INoteOriginal
    {
        public string WorkOrderID { get; set; }
        public string NoteType { get; set; }
        public string NoteDate { get; set; }
        public string Note { get; set; }
    }
}
