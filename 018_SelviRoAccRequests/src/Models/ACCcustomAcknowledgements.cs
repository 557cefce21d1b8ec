/*
 * Holds a heading text and up to three acknowledgement texts, together with the fee charged for
 * the request.
 */
using Newtonsoft.Json;

namespace SelviRo.AccRequests.Models
{
    public class ACCcustomAcknowledgements
    {
        public string AcknowledgementText { get; set; }
        public string Acknowledgement1Text { get; set; }
        public string Acknowledgement2Text { get; set; }
        public string Acknowledgement3Text { get; set; }
        public decimal RequestFee { get; set; }
    }
}
