/*
 * Status list entry; Closed is held as an int, not a bool.
 */
namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderStatus
    {
        public int WorkOrderStatusID { get; set; }
        public string StatusDescription { get; set; }
        public int Closed { get; set; }
    }
}
