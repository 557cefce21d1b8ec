/*
 * Wraps a single error string; Error is null until assigned.
 */
namespace SelviRo.Payments.DTOs
{
    public class Errors
    {
        public string Error { get; set; }
    }
}
