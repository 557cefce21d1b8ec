/*
 * Holds one shared payment detail message in a static property; it stays null until something
 * assigns it.
 */
using SelviRo.Payments.ViewModels.Core.Messages;

namespace SelviRo.Payments {
    public static class PaymentsCache {

        public static IPaymentDetailMessage PaymentDetailMessage { get; set; }

    }
}
