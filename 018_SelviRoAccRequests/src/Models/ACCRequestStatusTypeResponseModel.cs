/*
 * Holds the list of ACC status types, each pairing a status ID with its description.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelviRo.AccRequests.Models
{
    public class ACCRequestStatusTypeResponseModel
    {
        public List<ACCStatusTypeModel> LstACCStatusModel { get; set; }
    }

    public class ACCStatusTypeModel
    {
        public string StatusID { get; set; }
        public string StatusDescription { get; set; }
    }
}
