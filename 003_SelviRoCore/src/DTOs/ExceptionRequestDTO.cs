/*
 * Carries an error message together with its source and a customer name.
 */
namespace SelviRo.Core.DTOs
{
    public class ExceptionRequestDTO
    {
        public string Message { get; set; }

        public string Source { get; set; }

        public string CustomerName { get; set; }
    }
}
