/*
 * Holds a submit delegate that takes a payment message and asynchronously returns another payment
 * message.
 */
using System;
using System.Threading.Tasks;
using SelviRo.Payments.ViewModels.Core.Messages;

namespace SelviRo.Payments.ViewModels.Core
{
    public class SubmitFunctionMessage : ISubmitFunctionMessage
    {
        public Func<IPaymentMessage, Task<IPaymentMessage>> SubmitFunction { get; set; }
    }
}
