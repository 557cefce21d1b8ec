/*
 * List-row model for one work order: display strings from the service, row heights for the
 * category and maintenance rows (40 unless set), and a status color assigned from outside.
 */
using Xamarin.Forms;

namespace SelviRo.WorkOrder.Models
{
    public class WorkOrder
    {
        public string WorkOrderID { get; set; }
        public string WorkOrderDescription { get; set; }
        public string CategoryName { get; set; }
        public string MaintenanceItem { get; set; }
        public double RowHeightCategory { get; set; } = 40;
        public double RowHeightMaintainess { get; set; } = 40;
        public string IssueDateToShow { get; set; }
        public string DueDateToShow { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// Not cached: each read runs the stored ID through the core decryption again.
        /// </summary>
        public string DecryptedWorkOrderId => Core.Services.EncryptionService.DecryptData(WorkOrderID);
        public Color StatusColor
        {
            get;
            set;
        }
    }
}
