// Plays the phone's part (029's PayabliWebViewRenderer and HybridWebViewRenderer, with the gateway's page
// script): the card form in the payment web view. The host can't run the gateway's page, so `card NUMBER
// MM/YY CVV` submits the card to the gateway stand-in (stubs/PaymentGateways) and hands its answer to the
// web view's bridge the way the page's script would: Payabli calls onCallBackSuccess(responseData) or
// onCallBackError(errors); RevoPay calls saveRevopayDetail(data) with the tokenize response.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PaymentGateways;
using SelviRo.Core.Controls;
using Xamarin.Forms;

namespace SelviRo.Host.Devices
{
    public static class CardForm
    {
        /// <summary>Submits the card on the web view form of page; false when the page shows no card form.</summary>
        public static bool Submit(Page page, string cardNumber, string expiration, string cvv)
        {
            var form = Descendants(page).FirstOrDefault(e => (e is PayabliWebView || e is RevoPayWebView) && Shown(e));
            switch (form)
            {
                case PayabliWebView payabli:
                    var stored = PaymentGateway.Store("Payabli", cardNumber, expiration, cvv, out var reason);
                    if (stored == null)
                    {
                        payabli.InvokeAction("onCallBackError", JsonConvert.SerializeObject(new { responseText = "Declined", errors = new[] { reason } }));
                    }
                    else
                    {
                        payabli.InvokeAction("onCallBackSuccess", JsonConvert.SerializeObject(new { referenceId = stored.Id, resultText = "Approved" }));
                    }

                    return true;
                case RevoPayWebView revoPay:
                    var card = PaymentGateway.Store("RevoPay", cardNumber, expiration, cvv, out var declined);
                    var digits = new string((cardNumber ?? string.Empty).Where(char.IsDigit).ToArray());
                    revoPay.InvokeAction(JsonConvert.SerializeObject(new Dictionary<string, string>
                    {
                        ["TokenID"] = card?.Id ?? string.Empty,
                        ["expire"] = (expiration ?? string.Empty).Replace("/", string.Empty),
                        ["profile"] = digits.Length >= 4 ? digits.Substring(digits.Length - 4) : digits,
                        ["response"] = card == null ? "2" : "1",
                        ["responsetext"] = card == null ? declined : "Approved",
                        ["source"] = "tokenize",
                        ["type"] = card?.CardType ?? "Unknown"
                    }));
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Whether the element and all that hold it are visible.</summary>
        private static bool Shown(Element element) =>
            element == null || element is not VisualElement visual || (visual.IsVisible && Shown(element.Parent));

        private static IEnumerable<Element> Descendants(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var inner in Descendants(child))
                {
                    yield return inner;
                }
            }
        }
    }
}
