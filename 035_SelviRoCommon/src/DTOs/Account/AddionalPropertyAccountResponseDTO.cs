/*
 * Returns the properties linked to a login together with validation and exception messages.
 */
using System.Collections.Generic;
using SelviRo.Core.DTOs;
using SelviRo.Common.DTOs;
namespace SelviRo.Common.DTOs.Account
{
    public class AddionalPropertyAccountResponseDTO : IResponseDTO
    {

        public List<AddionalPropertyAccountDTO> LstAddionalProperty { get; set; }
        public List<ValidationMessage> ValidationMessages { get; set; } = new List<ValidationMessage>();
        public List<ExceptionMessage> ExceptionMessages { get; set; } = new List<ExceptionMessage>();
        
        /// <summary>
        /// Creates the property list and re-creates both message lists, so all three are empty and
        /// non-null right after construction.
        /// </summary>
        public AddionalPropertyAccountResponseDTO()
        {
            LstAddionalProperty = new List<AddionalPropertyAccountDTO>();
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
           
        }
    }
}
