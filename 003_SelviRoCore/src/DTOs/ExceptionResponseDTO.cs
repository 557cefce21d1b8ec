/*
 * Reports back only whether the submitted exception message was logged.
 */
namespace SelviRo.Core.DTOs
{
    public class ExceptionResponseDTO
    {
        public bool MessageLogged { get; set; }
    }
}
