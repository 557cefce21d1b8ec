/*
 * A validation result as a code string and a message text.
 */
namespace SelviRo.Core.DTOs
{
    public class ValidationMessage
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }
}
