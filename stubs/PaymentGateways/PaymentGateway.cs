// Stand-in for the payment gateways (Payabli, RevoPay), which are billing services and are not rebuilt.
// The payment form in the app's web view hands a card to the gateway (Store), which keeps it and
// answers with its id; the backend looks the card up (Find) and charges it (Charge), or debits a
// bank account for an eCheck (Debit). It declines every card and debit unless a test's own call to
// Approve() sets it to approve; nothing in the app, the host or the server calls Approve.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;

namespace PaymentGateways
{
    public static class PaymentGateway
    {
        public const string Declined = "The card was declined.";
        public const string DebitDeclined = "The bank account debit was declined.";

        private static readonly ConcurrentDictionary<string, StoredCard> s_cards = new ConcurrentDictionary<string, StoredCard>();
        private static volatile bool s_approves;
        private static int s_nextToken = 400000000;

        /// <summary>True once a test has called Approve.</summary>
        public static bool Approves => s_approves;

        /// <summary>Lets the gateway approve valid cards. Only tests call it.</summary>
        public static void Approve() => s_approves = true;

        /// <summary>Back to declining every card.</summary>
        public static void Decline() => s_approves = false;

        /// <summary>
        /// The card form's submit: keeps the card and returns it with its id, or returns null with the
        /// reason when the gateway declines it (always, unless a test approved).
        /// </summary>
        public static StoredCard Store(string gateway, string cardNumber, string expiration, string cvv, out string reason)
        {
            var digits = new string((cardNumber ?? string.Empty).Where(char.IsDigit).ToArray());
            if (!s_approves)
            {
                reason = Declined;
                return null;
            }

            if (digits.Length < 13 || digits.Length > 19 || !DateTime.TryParseExact(expiration, new[] { "MM/yy", "MMyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var expires)
                || expires.AddMonths(1) <= DateTime.Today || (cvv ?? string.Empty).Length < 3)
            {
                reason = "The card number, expiration date or security code is not valid.";
                return null;
            }

            var card = new StoredCard
            {
                // RevoPay's tokens are numbers (the booking form reads them as one); Payabli's are text.
                Id = gateway == "RevoPay"
                    ? System.Threading.Interlocked.Increment(ref s_nextToken).ToString(CultureInfo.InvariantCulture)
                    : (gateway ?? "card").ToLowerInvariant() + "-" + Guid.NewGuid().ToString("N").Substring(0, 12),
                Gateway = gateway,
                LastFour = digits.Substring(digits.Length - 4),
                Expiration = expires.ToString("MM/yy", CultureInfo.InvariantCulture),
                CardType = digits[0] == '4' ? "Visa" : digits[0] == '5' ? "Mastercard" : digits[0] == '3' ? "AmericanExpress" : digits[0] == '6' ? "Discover" : "Unknown"
            };
            s_cards[card.Id] = card;
            reason = null;
            return card;
        }

        /// <summary>The card kept under id, or null.</summary>
        public static StoredCard Find(string id) =>
            id != null && s_cards.TryGetValue(id, out var card) ? card : null;

        /// <summary>Charges amount to a kept card; an unknown card or a declining gateway refuses.</summary>
        public static bool Charge(string id, decimal amount, out string reason)
        {
            var card = Find(id);
            reason = card == null || !s_approves ? Declined : amount <= 0 ? "The amount must be above zero." : null;
            if (reason == null)
            {
                card.Charged += amount;
            }

            return reason == null;
        }

        /// <summary>Debits amount from a bank account (an eCheck); a declining gateway refuses.</summary>
        public static bool Debit(string accountNumber, decimal amount, out string reason)
        {
            reason = string.IsNullOrEmpty(accountNumber) || !s_approves ? DebitDeclined : amount <= 0 ? "The amount must be above zero." : null;
            return reason == null;
        }
    }

    public class StoredCard
    {
        public string Id { get; set; }
        public string Gateway { get; set; }
        public string LastFour { get; set; }
        /// <summary>MM/yy.</summary>
        public string Expiration { get; set; }
        public string CardType { get; set; }
        public decimal Charged { get; set; }
    }
}
