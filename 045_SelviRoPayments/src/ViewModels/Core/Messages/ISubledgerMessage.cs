/*
 * Carries a settable list of subledger payment splits.
 */
using SelviRo.Payments.Models;
using System.Collections.Generic;

namespace SelviRo.Payments.ViewModels.Core.Messages
{
    public interface ISubledgerMessage
    {
        List<SubledgerPayment> SubledgerPayments { get; set; }
    }
}
