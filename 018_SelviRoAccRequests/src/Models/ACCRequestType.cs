/*
 * Holds flags for the kind of ACC request (custom, form builder, paid) and its convenience fee.
 */
using Newtonsoft.Json;

namespace SelviRo.AccRequests.Models
{
    public class ACCRequestType
    {
        public bool IsCustomACC { get; set; }
        public bool IsFormBuilder { get; set; }
        public bool IsPaidACC { get; set; }
        public decimal ConvenienceFee { get; set; }
    }
}
