/*
 * Describes one miscellaneous fee: an ID and name, a total and three decimal parts, two GL account
 * strings, a post URL and message lists.
 */
using SelviRo.Core.DTOs;
using System.Collections.Generic;

namespace SelviRo.AccRequests.DTOs
{
    public class ACCRequestFeeDTO
    {
        public int MiscFeeID { get; set; }
        public string MiscFeeName { get; set; }
        public decimal FeeAmount { get; set; }
        public decimal VELBERELFee { get; set; }
        public decimal ManagementFee { get; set; }
        public decimal AssocFee { get; set; }
        public string ManagementGLAccount { get; set; }
        public string AssocGLAccount { get; set; }
        public string PostURL { get; set; }

        /// <summary>
        /// This class has no constructor and does not implement IResponseDTO, so these initializers
        /// alone make the lists empty on a new instance.
        /// </summary>
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();


    }

}
