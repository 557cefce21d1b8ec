/*
 * Holds what a payment setup call returns (company, paypoint, token and post URL) along with its
 * validation and exception messages.
 */
using SelviRo.Core.Models;
using System.Collections.Generic;

namespace SelviRo.AccRequests.Models
{
    public class RevoPayResponseModel
    {
        public string CompanyID { get; set; }
        public string PayPointID { get; set; }
        public string Token { get; set; }
        public string PostURL { get; set; }
        public List<ValidationMessageModel> ValidationMessagesResponse { get; set; }
        public List<ExceptionMessageModel> ExceptionMessagesResponse { get; set; }
    }
}
