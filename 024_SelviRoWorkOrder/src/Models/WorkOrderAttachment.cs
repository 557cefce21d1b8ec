/*
 * Attachment whose Id maps to and from the JSON field WorkOrderImageID.
 */
using SelviRo.Core.Models;
using Newtonsoft.Json;

namespace SelviRo.WorkOrder.Models
{
    public class WorkOrderAttachment : AttachmentBase
    {
        [JsonProperty("WorkOrderImageID")]
        public override string Id { get; set; }
    }
}
