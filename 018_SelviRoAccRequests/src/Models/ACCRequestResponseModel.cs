/*
 * Holds the result of a save: whether it succeeded and the ACC request ID.
 */
using SelviRo.Core.DTOs;
using Newtonsoft.Json;

namespace SelviRo.AccRequests.Models
{
    public class ACCRequestResponseModel
    {
        public bool Saved { get; set; }
        public string ACCRequestID { get; set; }
    }
}
