/*
 * Exposes an asynchronous function that takes a payment message and returns one.
 */
using SelviRo.Payments.ViewModels.Core.Messages;
using System;
using System.Threading.Tasks;

namespace SelviRo.Payments.ViewModels.Core
{
    public interface ISubmitFunctionMessage
    {
        Func<IPaymentMessage, Task<IPaymentMessage>> SubmitFunction { get; }
    }
}
