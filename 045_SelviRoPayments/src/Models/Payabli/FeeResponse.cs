using System.Collections.Generic;

namespace SelviRo.Payments.Models.Payabli
{
    /// <summary>
    /// The fee of a Payabli payment; Status "1" is success, otherwise Errors says why.
    /// </summary>
    public class FeeResponse
    {
        public string Status { get; set; }
        public string Fee { get; set; }
        public string FeeSetupId { get; set; }
        public List<string> Errors { get; set; }
    }
}
