/*
 * Pairs an error code with its message text, for use in response lists.
 */
namespace SelviRo.Core.DTOs
{
    public class ExceptionMessage
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }
}
