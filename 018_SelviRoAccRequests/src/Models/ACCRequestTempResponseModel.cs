/*
 * Holds the result of a temporary save: the temp request ID and a saved flag.
 */
using SelviRo.Core.DTOs;
using Newtonsoft.Json;

namespace SelviRo.AccRequests.Models
{
    public class ACCRequestTempResponseModel
    {
        public int TempACCRequestID { get; set; }
        public bool IsSaved { get; set; }
    }
}
