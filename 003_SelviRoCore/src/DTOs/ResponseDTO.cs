/*
 * Base for responses whose message lists start empty; the protected constructor means only derived
 * types such as UserDto can be created.
 */
using System.Collections.Generic;

namespace SelviRo.Core.DTOs
{
    public  class ResponseDTO : IResponseDTO
    {
        protected ResponseDTO()
        {
            ValidationMessages = new List<ValidationMessage>();
            ExceptionMessages = new List<ExceptionMessage>();
        }
        public List<ValidationMessage> ValidationMessages { get; set; }
        public List<ExceptionMessage> ExceptionMessages { get; set; }
    }
}
