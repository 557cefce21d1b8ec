// Stand-in for the app's REST backend: payments. The payment options and the payment view of the
// signed-in owner's account, fees, one-time eCheck and card payments (posted to the ledger, so the
// balance drops) and recurring payment plans (tables payments, recurringpayments, cardtokens; the
// association's "Payments" settings). Cards are stored and charged, and eCheck bank accounts debited,
// by the gateway stand-in (stubs/PaymentGateways), which declines unless a test has set it to approve.
using System.Globalization;
using Newtonsoft.Json.Linq;
using PaymentGateways;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

public static class PaymentsEndpoints
{
    private const int PayabliProviderId = 131;
    private static readonly CultureInfo UsCulture = CultureInfo.GetCultureInfo("en-US");

    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapAuthPost("PaymentService/GetPaymentOptionsToHomeOwner/", store, (request, caller) =>
        {
            var settings = Settings(caller);
            var open = (bool?)caller.Property["IsPaymentBlocked"] != true;
            var notAvailable = open ? null : "Online payments are blocked for this account. Please contact your management company.";
            return Task.FromResult(Json.Ok(new JObject
            {
                ["OneTimePaymenteCheckAvailable"] = open && (bool?)settings["OneTimeECheck"] == true,
                ["RecurringPaymenteCheckAvailable"] = open && (bool?)settings["RecurringECheck"] == true,
                ["OneTimePaymentCreditCardAvailable"] = open && (bool?)settings["OneTimeCard"] == true,
                ["RecurringPaymentCreditCardAvailable"] = open && (bool?)settings["RecurringCard"] == true,
                ["OneTimePaymentNotAvailableMessage"] = notAvailable,
                ["RecurringNotAvailableMessage"] = notAvailable,
                ["OneTimePaymenteCheckURL"] = "",
                ["RecurringPaymenteCheckURL"] = "",
                ["OneTimePaymentCreditCardURL"] = "",
                ["RecurringPaymentCreditCardURL"] = "",
                ["IsPayabliEnabled"] = IsPayabli(caller),
                ["IsPayabliEnabledForReservation"] = IsPayabli(caller)
            }));
        });

        api.MapAuthPost("PaymentService/GetPaymentView", store, (request, caller) => Task.FromResult(Json.Ok(PaymentView(store, caller))));
        api.MapAuthPost("RecurringPaymentService/GetRecurringPaymentView/", store, (request, caller) => Task.FromResult(Json.Ok(PaymentView(store, caller))));

        api.MapAuthPost("PaymentService/IsAICustomer", store, (request, caller) =>
            Task.FromResult(Json.Ok(new JObject { ["Is_AI_Customer"] = (bool?)Settings(caller)["IsAICustomer"] == true })));

        // The card fee on the current balance.
        api.MapAuthPost("PaymentService/PaymentConvenienceFee/", store, (request, caller) =>
            Task.FromResult(Json.Ok(new JObject
            {
                ["ConvenienceFee"] = CardFee(caller, Math.Max(0, Balance(store, caller, false))),
                ["FeeSetupId"] = FeeSetupId(caller, false)
            })));

        api.MapAuthPost("PaymentService/GetAiECheckConvenienceFee/", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            if (!decimal.TryParse((string)body["PayingAmount"], NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) || amount <= 0)
            {
                return Json.Ok(new JObject { ["Status"] = 0, ["Errors"] = new JObject { ["Error"] = "The payment amount must be above zero." } });
            }
            return Json.Ok(new JObject
            {
                ["Status"] = 1,
                ["Fee"] = ECheckFee(caller, (bool?)body["IsOneTime"] != true),
                ["FeeSetupId"] = FeeSetupId(caller, true)
            });
        });

        api.MapAuthPost("RecurringPaymentService/CalcRevoPaymentFee/", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            decimal.TryParse((string)body["PayingAmount"], NumberStyles.Number, CultureInfo.InvariantCulture, out var amount);
            var eCheck = string.Equals((string)body["CardType"], "EC", StringComparison.OrdinalIgnoreCase);
            return Json.Ok(new JObject
            {
                ["Fee"] = eCheck ? ECheckFee(caller, false) : CardFee(caller, amount),
                ["FeeSetupId"] = FeeSetupId(caller, eCheck),
                ["Result"] = "success"
            });
        });

        api.MapAuthPost("PaymentService/SavePayment", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var refused = Refusal(caller) ?? BankRefusal(body);
            if (refused != null)
            {
                return Saved(false, "error|" + refused);
            }
            var total = Amount((string)body["Amount"]);
            var fee = Amount((string)body["Fee"]);
            var account = Decrypt(body["AccountNumber"]);
            return Pay(store, caller, body, total - fee, fee, "eCheck", "bank account ending " + Last4(account), Last4(account), null,
                () => PaymentGateway.Debit(account, total, out var declined) ? null : declined);
        });

        api.MapAuthPost("PaymentService/OneTimeCCPayment/", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var refused = Refusal(caller);
            if (refused != null)
            {
                return Saved(false, "error|" + refused);
            }
            var fee = Amount((string)body["Fee"]);
            var payment = Amount((string)body["Amount"]) - fee;
            var (card, token) = Card(store, caller, body);
            if (token != null && fee == 0)
            {
                // The RevoPay fee was set when the card was saved for this payment; it comes on top.
                fee = (decimal)token["Fee"];
            }
            if (card == null)
            {
                return Saved(false, "error|" + PaymentGateway.Declined);
            }
            return Pay(store, caller, body, payment, fee, "Credit Card", "card ending " + card.LastFour, card.LastFour, card.Gateway,
                () => PaymentGateway.Charge(card.Id, payment + fee, out var declined) ? null : declined);
        });

        api.MapAuthPost("RecurringPaymentService/GetRevopayTokenDetail/", store, (request, caller) =>
            Task.FromResult(Json.Ok(new JObject
            {
                ["RevoPayToken"] = "rp-session-" + Guid.NewGuid().ToString("N"),
                ["txtMgmtCode"] = Settings(caller)["ManagementCode"],
                ["LeastRecurringPaymentDate"] = DateTime.Today.AddDays(1)
            })));

        // The RevoPay form tokenized the card; the server keeps it for this payment and answers
        // with its own token and the fee.
        api.MapAuthPost("RecurringPaymentService/SaveRevopayTokenDetail/", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var card = PaymentGateway.Find((string)body["TokenID"]);
            if (card == null)
            {
                return Json.Ok(new JObject { ["Fee"] = "0.00", ["VelberelToken"] = null, ["Result"] = "error|The card could not be saved: " + PaymentGateway.Declined });
            }
            decimal.TryParse((string)body["PayingAmount"], NumberStyles.Number, CultureInfo.InvariantCulture, out var amount);
            var fee = CardFee(caller, amount);
            var token = store.Add("cardtokens", new JObject
            {
                ["VelberelToken"] = "vt-" + Guid.NewGuid().ToString("N").Substring(0, 16),
                ["GatewayToken"] = card.Id,
                ["PropertyID"] = caller.PropertyId,
                ["Fee"] = fee,
                ["FeeSetupId"] = FeeSetupId(caller, false),
                ["LastFour"] = card.LastFour,
                ["Expire"] = body["Expire"]
            });
            return Json.Ok(new JObject { ["Fee"] = fee.ToString("F2", CultureInfo.InvariantCulture), ["VelberelToken"] = token["VelberelToken"], ["Result"] = "saved" });
        });

        api.MapAuthPost("RecurringPaymentService/SaveRecurringPayment", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var refused = Refusal(caller) ?? BankRefusal(body) ?? PlanRefusal(body);
            if (refused != null)
            {
                return Saved(false, "error|" + refused);
            }
            var account = Decrypt(body["AccountNumber"]);
            var plan = NewPlan(store, caller, body, "eCheck", null);
            plan["AccountNumber"] = account;
            plan["RoutingNumber"] = Decrypt(body["RoutingNumber"]);
            plan["AccountType"] = body["AccountType"];
            return Saved(true, "confirmation|" + store.Add("recurringpayments", plan)["Id"]);
        });

        api.MapAuthPost("RecurringPaymentService/SaveCreditCardRecurringPayment/", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var refused = Refusal(caller) ?? PlanRefusal(body);
            if (refused != null)
            {
                return Saved(false, "error|" + refused);
            }
            var (card, _) = Card(store, caller, body);
            if (card == null)
            {
                return Saved(false, "error|" + PaymentGateway.Declined);
            }
            var plan = NewPlan(store, caller, body, "Credit Card", card);
            return Saved(true, "confirmation|" + store.Add("recurringpayments", plan)["Id"]);
        });

        api.MapAuthPost("RecurringPaymentService/GetRecurringPaymentList", store, (request, caller) =>
            Task.FromResult(Json.Ok(new JObject
            {
                ["RecurringPaymentList"] = new JArray(Plans(store, caller).Select(ListItem))
            })));

        api.MapAuthPost("RecurringPaymentService/GetRecurringPaymentByID", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var plan = Plan(store, caller, (string)body["PaymentID"]);
            return plan == null
                ? Json.Error(StatusCodes.Status404NotFound, "This recurring payment was not found.")
                : Json.Ok(new JObject { ["RecurringPaymentEditDTO"] = EditItem(store, caller, plan) });
        });

        api.MapAuthPost("RecurringPaymentService/SaveExistingRecurringPayment", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var plan = Plan(store, caller, (string)body["PaymentID"]);
            if (plan == null || Refusal(caller) != null || PlanRefusal(body) != null)
            {
                return Json.Ok(new JObject { ["Saved"] = false });
            }
            lock (store.Sync)
            {
                Terms(plan, body);
                plan["Modified"] = DateTime.Now;
            }
            return Json.Ok(new JObject { ["Saved"] = true });
        });

        api.MapAuthPost("RecurringPaymentService/DeleteRecurringPayment", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var plan = Plan(store, caller, (string)body["PaymentID"]);
            if (plan != null)
            {
                lock (store.Sync)
                {
                    plan["Deleted"] = true;
                }
            }
            return Json.Ok(new JObject { ["Deleted"] = plan != null });
        });

        // Payabli: the fee of a payment and the card the form stored.
        api.MapAuthPost("api/Payabli/Fee", store, async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var eCheck = string.Equals((string)body["PaymentType"], "ECheck", StringComparison.OrdinalIgnoreCase);
            var recurring = string.Equals((string)body["PaymentFrequency"], "Recurring", StringComparison.OrdinalIgnoreCase);
            var asked = (string)body["PaymentAmount"];
            var amount = asked == "-1" ? Balance(store, caller, false)
                : asked == "-2" ? Balance(store, caller, true)
                : decimal.TryParse(asked, NumberStyles.Number, CultureInfo.InvariantCulture, out var value) ? value : 0;
            if (Decrypt(body["PropertyId"]) != caller.PropertyId.ToString())
            {
                return Json.Ok(new JObject { ["Status"] = "0", ["Errors"] = new JArray("The payment is not for this account.") });
            }
            if (amount <= 0 && asked != "-1" && asked != "-2")
            {
                return Json.Ok(new JObject { ["Status"] = "0", ["Errors"] = new JArray("The payment amount must be above zero.") });
            }
            return Json.Ok(new JObject
            {
                ["Status"] = "1",
                ["Fee"] = (eCheck ? ECheckFee(caller, recurring) : CardFee(caller, Math.Max(0, amount))).ToString("F2", CultureInfo.InvariantCulture),
                ["FeeSetupId"] = FeeSetupId(caller, eCheck).ToString(),
                ["Errors"] = new JArray()
            });
        });

        api.MapGet("api/Payabli/PaymentMethod", (HttpRequest request) =>
        {
            if (Caller.From(request, store) == null)
            {
                return Json.Error(StatusCodes.Status401Unauthorized, "Not signed in.");
            }
            var card = PaymentGateway.Find(request.Query["storedMethodId"].ToString());
            return card == null
                ? Json.Ok(new JObject { ["Status"] = "0", ["Errors"] = new JArray("The stored payment method was not found.") })
                : Json.Ok(new JObject { ["Status"] = "1", ["LastFour"] = card.LastFour, ["Expiration"] = card.Expiration, ["Errors"] = new JArray() });
        });
    }

    /// <summary>
    /// The payment view of the caller's account: the property and billing details, the balances
    /// computed from the ledger, the gateway and the sub-ledgers.
    /// </summary>
    private static JObject PaymentView(Store store, Caller caller)
    {
        var settings = Settings(caller);
        var property = caller.Property;
        var user = caller.User;
        var config = CoreEndpoints.ConfigFor(caller);
        var futureDays = config.AccountInformation.ShowAccountInformationDaysInFuture;
        var now = CommonEndpoints.LedgerBalances(store, caller, DateTime.Today);
        var future = CommonEndpoints.LedgerBalances(store, caller, DateTime.Today.AddDays(futureDays));
        var phone = (string)user["HomePhone"];
        return new JObject
        {
            ["AccountNumber"] = EncryptionService.EncryptData((string)property["AccountNumber"]),
            ["BillingName"] = $"{user["FirstName"]} {user["LastName"]}",
            ["FirstName"] = user["FirstName"],
            ["LastName"] = user["LastName"],
            ["HOID"] = user["WebLoginID"].ToString(),
            ["AssociationID"] = caller.AssociationId,
            ["PropertyStreetNumber"] = property["StreetNumber"],
            ["PropertyAddress1"] = property["StreetAddress"],
            ["PropertyAddress2"] = property["AdditionalAddress"],
            ["PropertyCity"] = property["City"],
            ["PropertyState"] = property["State"],
            ["PropertyZipCode"] = property["Zip"],
            ["UnitNumber"] = property["Unit"],
            ["BillingStreetNumber"] = property["StreetNumber"],
            ["BillingAddress1"] = property["StreetAddress"],
            ["BillingAddress2"] = property["AdditionalAddress"],
            ["BillingCity"] = property["City"],
            ["BillingState"] = property["State"],
            ["BillingZip"] = property["Zip"],
            ["BillingPhone"] = EncryptionService.EncryptData(string.IsNullOrEmpty(phone) ? (string)user["MobilePhone"] : phone),
            ["BillingEmail"] = EncryptionService.EncryptData((string)user["EmailAddress"]),
            ["PayingAmount"] = now.Sum(l => (decimal)l["Balance"]),
            ["PayingAmountAfterFutureDays"] = future.Sum(l => (decimal)l["Balance"]),
            ["ShowCurrentBalance"] = !config.AccountInformation.HideCurrentBalance,
            ["ShowFutureBalance"] = !config.AccountInformation.HideFutureBalance && futureDays > 0,
            ["FutureDays"] = futureDays,
            ["IsAssociationPaymentBlocked"] = false,
            ["IsPaymentBlocked"] = (bool?)property["IsPaymentBlocked"] == true,
            ["BlockedPaymentOptions"] = 0,
            ["IsECheckFeeTurnOffForRecurPayMent"] = (bool?)settings["ECheckFeeTurnOffForRecurPayMent"] == true,
            ["IsRevoPayment"] = !IsPayabli(caller),
            ["IsRevoPaymentForEcheck"] = !IsPayabli(caller),
            ["IsPayabli"] = IsPayabli(caller),
            ["PayabliToken"] = IsPayabli(caller) ? settings["PayabliToken"] : null,
            ["PayabliEntryPoint"] = IsPayabli(caller) ? settings["PayabliEntryPoint"] : null,
            ["UsePayabliSandbox"] = true,
            ["PayabliComponentURL"] = "",
            ["CustomerId"] = CustomerId(caller),
            ["ShowPayCurrentBalanceCheckBox"] = true,
            ["ShowPayAssessmentBalanceCheckBox"] = true,
            ["HasAssessments"] = now.Any(l => (bool?)l["IsAssessment"] == true),
            ["ShowACHActiveFlag"] = (bool?)property["ACHActive"] == true,
            ["Subledgers"] = new JArray(now.Select(l => new JObject
            {
                ["numSubledgerID"] = l["Id"],
                ["txtDescription"] = l["Description"],
                ["numOnlinePayment"] = l["OnlinePayment"],
                ["numRecurringOnlinePayment"] = l["RecurringOnlinePayment"],
                ["numPrepaidAccountAssocAssessId"] = l["PrepaidAccountAssocAssessId"],
                ["balance"] = l["Balance"],
                ["futureBalance"] = future.First(f => (int)f["Id"] == (int)l["Id"])["Balance"]
            }))
        };
    }

    /// <summary>
    /// Takes a payment: the amount is split over the sub-ledgers the request names (else it goes to
    /// the first assessment sub-ledger), a card is charged, each part is posted to the ledger as a
    /// payment line and the payment kept with its confirmation number.
    /// </summary>
    private static IResult Pay(Store store, Caller caller, JObject body, decimal amount, decimal fee, string method, string paidWith, string last4, string gateway, Func<string> charge = null)
    {
        if (amount <= 0)
        {
            return Saved(false, "error|The payment amount must be above zero.");
        }
        var split = Split(store, caller, body["SubledgerPayments"] as JArray, amount, false, out var refused);
        refused = refused ?? charge?.Invoke();
        if (refused != null)
        {
            return Saved(false, "error|" + refused);
        }
        lock (store.Sync)
        {
            var number = store.Table("payments").Select(p => (int?)p["ConfirmationNumber"] ?? 0).DefaultIfEmpty(880000).Max() + 1;
            var date = DateTime.Now;
            foreach (var (subledgerId, part) in split)
            {
                store.Add("ledger", new JObject
                {
                    ["PropertyID"] = caller.PropertyId,
                    ["SubledgerID"] = subledgerId,
                    ["Trandate"] = date,
                    ["Descr"] = $"Online payment - {paidWith} #{number}",
                    ["Amount"] = -part,
                    ["TranDescr"] = "Payment",
                    ["TranTypeID"] = 2
                }, "PropertyTranId");
            }
            store.Add("payments", new JObject
            {
                ["ConfirmationNumber"] = number,
                ["PropertyID"] = caller.PropertyId,
                ["WebLoginID"] = caller.WebLoginId,
                ["Date"] = date,
                ["Method"] = method,
                ["Gateway"] = gateway,
                ["Amount"] = amount,
                ["Fee"] = fee,
                ["FeeSetupId"] = body["FeeSetupId"],
                ["Last4"] = last4,
                ["FirstName"] = body["FirstName"],
                ["LastName"] = body["LastName"],
                ["BillingAddress"] = body["BillingAddress"],
                ["City"] = body["City"],
                ["State"] = body["State"],
                ["Zip"] = body["Zip"],
                ["Email"] = Decrypt(body["Email"]),
                ["Phone"] = Decrypt(body["Phone"]),
                ["SubledgerPayments"] = new JArray(split.Select(s => new JObject { ["SubledgerId"] = s.SubledgerId, ["SubledgerAmount"] = s.Amount }))
            }, "ConfirmationNumber");
            return Saved(true, "confirmation|" + number);
        }
    }

    /// <summary>
    /// The parts of amount by sub-ledger: the request's non-zero parts, which must add up to amount
    /// and go to sub-ledgers of the association that take (recurring) online payments; none named,
    /// all of it to the first assessment sub-ledger that takes them.
    /// </summary>
    private static List<(int SubledgerId, decimal Amount)> Split(Store store, Caller caller, JArray parts, decimal amount, bool recurring, out string refused)
    {
        refused = null;
        var subledgers = store.Table("subledgers").Where(s => (int)s["AssociationID"] == caller.AssociationId).ToList();
        var takes = recurring ? "RecurringOnlinePayment" : "OnlinePayment";
        var named = (parts ?? new JArray()).OfType<JObject>().Where(p => (decimal?)p["SubledgerAmount"] > 0)
            .Select(p => ((int)p["SubledgerId"], (decimal)p["SubledgerAmount"])).ToList();
        if (named.Count == 0)
        {
            var first = subledgers.FirstOrDefault(s => (bool?)s["IsAssessment"] == true && (int?)s[takes] == 1) ?? subledgers.FirstOrDefault(s => (int?)s[takes] == 1);
            return first == null ? new List<(int, decimal)> { (0, amount) } : new List<(int, decimal)> { ((int)first["Id"], amount) };
        }
        var wrong = named.FirstOrDefault(p => subledgers.All(s => (int)s["Id"] != p.Item1 || (int?)s[takes] != 1));
        if (wrong.Item1 != 0)
        {
            refused = $"Sub-ledger {wrong.Item1} does not take online payments.";
        }
        else if (Math.Abs(named.Sum(p => p.Item2) - amount) >= 0.01m)
        {
            refused = "The sub-ledger amounts do not add up to the payment.";
        }
        return named;
    }

    /// <summary>
    /// A new plan from a recurring request: its terms, the payer and, for a card, the stored card.
    /// </summary>
    private static JObject NewPlan(Store store, Caller caller, JObject body, string type, StoredCard card)
    {
        var plan = new JObject
        {
            ["PropertyID"] = caller.PropertyId,
            ["WebLoginID"] = caller.WebLoginId,
            ["PaymentType"] = type,
            ["Gateway"] = card?.Gateway ?? (IsPayabli(caller) ? "Payabli" : "RevoPay"),
            ["CreatedDate"] = DateTime.Now,
            ["CardLastFour"] = card?.LastFour,
            ["StoredMethodId"] = card?.Id,
            ["Deleted"] = false
        };
        Terms(plan, body);
        var split = Split(store, caller, body["SubledgerPayments"] as JArray, 1, true, out _);
        var subledger = store.Table("subledgers").FirstOrDefault(s => (int)s["Id"] == split[0].SubledgerId);
        plan["SubledgerID"] = split[0].SubledgerId;
        plan["SubledgerDescription"] = subledger?["Description"];
        return plan;
    }

    /// <summary>
    /// The terms a recurring request sets: amount (without the fee; none when a balance is paid),
    /// fee, frequency and dates, and the payer's billing details.
    /// </summary>
    private static void Terms(JObject plan, JObject body)
    {
        var balance = (bool?)body["PayAssessmentBalanceCheckBoxChecked"] == true || (bool?)body["PayCurrentBalanceCheckBoxChecked"] == true;
        var fee = Amount((string)body["Fee"]);
        plan["PayAssessmentBalance"] = (bool?)body["PayAssessmentBalanceCheckBoxChecked"] == true;
        plan["PayCurrentBalance"] = (bool?)body["PayCurrentBalanceCheckBoxChecked"] == true;
        plan["Amount"] = balance ? 0 : Amount((string)body["Amount"]) - fee;
        plan["Fee"] = fee;
        plan["FeeSetupId"] = body["FeeSetupId"];
        var frequency = (string)body["Frequency"] ?? (string)plan["Frequency"] ?? "M";
        plan["Frequency"] = frequency;
        plan["IsRenewPlan"] = (bool?)body["IsRenewPlan"] == true;
        if (frequency == "M")
        {
            plan["Day"] = int.TryParse((string)body["Day"], out var day) && day > 0 ? day : (int?)plan["Day"] ?? 1;
        }
        else
        {
            var count = frequency == "Q" ? 4 : frequency == "S" ? 2 : 1;
            for (var i = 1; i <= count; i++)
            {
                if (body["PaymentPlanD" + i] is JToken date && (DateTime)date > DateTime.MinValue)
                {
                    plan["PaymentDate" + i] = ((DateTime)date).Date;
                }
            }
        }
        foreach (var field in new[] { "FirstName", "LastName", "BillingAddress", "City", "State", "Zip" })
        {
            if (!string.IsNullOrEmpty((string)body[field]))
            {
                plan[field] = body[field];
            }
        }
        if (!string.IsNullOrEmpty((string)body["Email"]))
        {
            plan["Email"] = Decrypt(body["Email"]);
        }
        if (!string.IsNullOrEmpty((string)body["Phone"]))
        {
            plan["Phone"] = Decrypt(body["Phone"]);
        }
    }

    private static JObject ListItem(JObject plan)
    {
        var frequency = (string)plan["Frequency"];
        var dates = Dates(plan);
        var amount = (decimal?)plan["Amount"] ?? 0;
        return new JObject
        {
            ["PaymentID"] = plan["Id"].ToString(),
            ["CreatedDate"] = plan["CreatedDate"],
            ["PaymentType"] = plan["PaymentType"],
            ["PaymentGateWay"] = plan["Gateway"],
            ["LastPaymentDate"] = plan["LastPaymentDate"],
            ["RecurringPaymentDates"] = frequency == "M" ? null : new JArray(dates),
            ["PaymentAmount"] = amount,
            ["PaymentDay"] = frequency == "M" ? plan["Day"]?.ToString() : null,
            ["IsRenewYearly"] = (bool?)plan["IsRenewPlan"] == true,
            ["PaymentFee"] = plan["Fee"],
            ["IsManagementCompanyAddedPayment"] = false,
            ["DisplayPaymentDay"] = frequency == "M"
                ? $"Day {plan["Day"]} of every month"
                : string.Join(", ", dates.Select(d => d.ToString("MM/dd/yyyy"))),
            ["DisplayPaymentAmount"] = (bool?)plan["PayAssessmentBalance"] == true ? "Assessment balance"
                : (bool?)plan["PayCurrentBalance"] == true ? "Current balance"
                : amount.ToString("C", UsCulture),
            ["SubledgerDescription"] = plan["SubledgerDescription"],
            ["PaymentProviderID"] = (string)plan["Gateway"] == "Payabli" ? PayabliProviderId : 0,
            ["IsRevopay"] = (string)plan["Gateway"] == "RevoPay"
        };
    }

    private static JObject EditItem(Store store, Caller caller, JObject plan)
    {
        var dates = Dates(plan);
        var state = store.Table("states").FirstOrDefault(s => (string)s["ID"] == (string)plan["State"] || (string)s["Name"] == (string)plan["State"]);
        var property = caller.Property;
        return new JObject
        {
            ["PaymentID"] = plan["Id"].ToString(),
            ["FirstName"] = plan["FirstName"],
            ["LastName"] = plan["LastName"],
            ["Frequency"] = plan["Frequency"],
            ["RecurringPaymentDate"] = new JObject
            {
                ["PaymentDate1"] = dates.ElementAtOrDefault(0),
                ["PaymentDate2"] = dates.ElementAtOrDefault(1),
                ["PaymentDate3"] = dates.ElementAtOrDefault(2),
                ["PaymentDate4"] = dates.ElementAtOrDefault(3),
                ["PaymentDate1ID"] = dates.Count > 0 ? $"{plan["Id"]}-1" : null,
                ["PaymentDate2ID"] = dates.Count > 1 ? $"{plan["Id"]}-2" : null,
                ["PaymentDate3ID"] = dates.Count > 2 ? $"{plan["Id"]}-3" : null,
                ["PaymentDate4ID"] = dates.Count > 3 ? $"{plan["Id"]}-4" : null
            },
            ["PropertyAddress"] = $"{property["StreetNumber"]} {property["StreetAddress"]}",
            ["AssociationID"] = caller.AssociationId,
            ["Zip"] = plan["Zip"],
            ["PhoneNumber"] = CoreEndpoints.Encrypt(plan["Phone"]),
            ["BillingAddress"] = plan["BillingAddress"],
            ["BillingCity"] = plan["City"],
            ["BillingState"] = state?["Name"] ?? plan["State"],
            ["BillingEmail"] = CoreEndpoints.Encrypt(plan["Email"]),
            ["PaymentAmount"] = plan["Amount"],
            ["Fee"] = plan["Fee"],
            ["ExistingFee"] = plan["Fee"],
            ["IsYearlyPlan"] = (bool?)plan["IsRenewPlan"] == true,
            ["MonthlyProcessDay"] = (int?)plan["Day"] ?? 0,
            ["IsECheckFeeTurnOffForRecurPayMent"] = (bool?)Settings(caller)["ECheckFeeTurnOffForRecurPayMent"] == true,
            ["PayAssessmentBalanceCheckBoxChecked"] = (bool?)plan["PayAssessmentBalance"] == true,
            ["PayCurrentBalanceCheckBoxChecked"] = (bool?)plan["PayCurrentBalance"] == true,
            ["BankAccountNumber"] = CoreEndpoints.Encrypt(plan["AccountNumber"]),
            ["BankRoutingNumber"] = CoreEndpoints.Encrypt(plan["RoutingNumber"]),
            ["ShowACHActiveFlag"] = (bool?)property["ACHActive"] == true,
            ["HasAssessments"] = store.Table("subledgers").Any(s => (int)s["AssociationID"] == caller.AssociationId && (bool?)s["IsAssessment"] == true),
            ["HasSubLedgerRecurringPaymentTurnedOff"] = store.Table("subledgers").Any(s => (int)s["Id"] == ((int?)plan["SubledgerID"] ?? 0) && (int?)s["RecurringOnlinePayment"] != 1)
        };
    }

    private static List<DateTime> Dates(JObject plan) =>
        Enumerable.Range(1, 4).Select(i => plan["PaymentDate" + i]).Where(d => d != null && d.Type != JTokenType.Null).Select(d => (DateTime)d).ToList();

    private static IEnumerable<JObject> Plans(Store store, Caller caller) =>
        store.Table("recurringpayments").Where(p => (int?)p["PropertyID"] == caller.PropertyId && (bool?)p["Deleted"] != true && p["PaymentType"] != null && p["Id"] != null);

    private static JObject Plan(Store store, Caller caller, string paymentId) =>
        Plans(store, caller).FirstOrDefault(p => p["Id"].ToString() == paymentId);

    /// <summary>
    /// The stored card a card request pays with: Payabli's stored method, or the card behind the
    /// RevoPay token the server gave out for this account.
    /// </summary>
    private static (StoredCard Card, JObject Token) Card(Store store, Caller caller, JObject body)
    {
        if ((bool?)body["IsPayabli"] == true)
        {
            return (PaymentGateway.Find((string)body["StoredMethodId"]), null);
        }
        var token = store.Table("cardtokens").FirstOrDefault(t => (string)t["VelberelToken"] == (string)body["TokenID"] && (int)t["PropertyID"] == caller.PropertyId);
        return (PaymentGateway.Find((string)token?["GatewayToken"]), token);
    }

    private static string Refusal(Caller caller) =>
        (bool?)caller.Property["IsPaymentBlocked"] == true ? "Online payments are blocked for this account." : null;

    /// <summary>The bank details must be complete, match their confirmation and name a valid routing number.</summary>
    private static string BankRefusal(JObject body)
    {
        var routing = Decrypt(body["RoutingNumber"]) ?? string.Empty;
        var account = Decrypt(body["AccountNumber"]) ?? string.Empty;
        var confirm = Decrypt(body["ConfirmAccountNumber"]) ?? string.Empty;
        if (routing.Length != 9 || !routing.All(char.IsDigit)
            || (3 * (routing[0] + routing[3] + routing[6] - 3 * '0') + 7 * (routing[1] + routing[4] + routing[7] - 3 * '0') + (routing[2] + routing[5] + routing[8] - 3 * '0')) % 10 != 0)
        {
            return "The bank routing number is not valid.";
        }
        if (account.Length < 4 || account.Length > 17 || !account.All(char.IsDigit))
        {
            return "The bank account number is not valid.";
        }
        return account != confirm ? "The bank account numbers do not match." : null;
    }

    /// <summary>A plan needs a frequency the app offers and an amount of at least 1 unless it pays a balance.</summary>
    private static string PlanRefusal(JObject body)
    {
        var balance = (bool?)body["PayAssessmentBalanceCheckBoxChecked"] == true || (bool?)body["PayCurrentBalanceCheckBoxChecked"] == true;
        if (body["Frequency"] != null && !new[] { "M", "Q", "S", "A" }.Contains((string)body["Frequency"]))
        {
            return "The payment frequency is not valid.";
        }
        return !balance && Amount((string)body["Amount"]) - Amount((string)body["Fee"]) < 1 ? "The payment amount must be at least $1.00." : null;
    }

    private static JObject Settings(Caller caller) => caller.Association["Payments"] as JObject ?? new JObject();

    private static bool IsPayabli(Caller caller) => (string)Settings(caller)["Gateway"] == "Payabli";

    private static string CustomerId(Caller caller) => $"{caller.Association["Code"]}-{caller.PropertyId}";

    /// <summary>The balance due now: all of it, or that of the assessment sub-ledgers.</summary>
    private static decimal Balance(Store store, Caller caller, bool assessments) =>
        CommonEndpoints.LedgerBalances(store, caller, DateTime.Today).Where(l => !assessments || (bool?)l["IsAssessment"] == true).Sum(l => (decimal)l["Balance"]);

    private static decimal ECheckFee(Caller caller, bool recurring) =>
        recurring && (bool?)Settings(caller)["ECheckFeeTurnOffForRecurPayMent"] == true ? 0 : (decimal?)Settings(caller)["ECheckFee"] ?? 0;

    private static decimal CardFee(Caller caller, decimal amount) =>
        Math.Round(amount * ((decimal?)Settings(caller)["CardFeePercent"] ?? 0) / 100, 2, MidpointRounding.AwayFromZero);

    private static int FeeSetupId(Caller caller, bool eCheck) => caller.AssociationId * 10 + (eCheck ? 1 : 2);

    /// <summary>An amount as the app formats it ("N": "1,234.50", "F" or plain); unreadable is 0.</summary>
    private static decimal Amount(string text) =>
        decimal.TryParse(text, NumberStyles.Number, UsCulture, out var value) ? value : 0;

    private static string Decrypt(JToken value) =>
        string.IsNullOrEmpty((string)value) ? (string)value : EncryptionService.DecryptData((string)value);

    private static string Last4(string number) =>
        string.IsNullOrEmpty(number) || number.Length < 4 ? number : number.Substring(number.Length - 4);

    private static IResult Saved(bool saved, string result) => Json.Ok(new JObject { ["Result"] = result, ["Saved"] = saved });
}
