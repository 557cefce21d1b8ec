/*
 * Extends the core response contract with a read-only confirmation number and message, plus
 * settable result text and saved flag.
 */
using SelviRo.Core.Models;
using Newtonsoft.Json;

namespace SelviRo.Payments.Models
{
    public interface IPaymentResponseModel: IResponseModel
    {
        string ConfirmationNumber { get; }

        string Message { get; }

        string Result { get; set; }

        bool Saved { get; set; }
    }
}
