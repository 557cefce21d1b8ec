/*
 * Payment gateway settings: company and pay-point IDs, a token and the URL to post to.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;

namespace SelviRo.AccRequests.DTOs
{
    public class RevoPayResponseDTO : IResponseDTO
    {
        public string CompanyID { get; set; }
        public string PayPointID { get; set; }
        public string Token { get; set; }
        public string PostURL { get; set; }
        /// <summary>
        /// Unlike most response DTOs here, these message lists have no initializer and start as
        /// null.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }

    }
}
