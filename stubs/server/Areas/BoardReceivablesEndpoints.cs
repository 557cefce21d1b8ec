// Stand-in for the app's REST backend: the board's accounts receivable (each account's balance and
// last payment from the ledger, its collection level and hold from the collection history, its
// violations, work orders and ledger) and invoice approval (the invoices waiting for the signed-in
// board member, details, attachments, approve and decline, a vendor's payments, the approvers).
// Tables ledger, properties, violations, workorders and board-* (invoices, vendors, payments,
// collections). Only a board member of the caller's association is served.
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

public static class BoardReceivablesEndpoints
{
    private const string Receivables = "BoardAccountsReceivablesService/";
    private const string Invoices = "BoardInvoiceApprovalService/";

    public static void Map(RouteGroupBuilder api, Store store)
    {
        MapBoard(api, store, Receivables + "GetBoardAccountReceivableListOptionList/", (body, caller) => Json.Ok(Answer(new JObject
        {
            // The first entry of each list stands for "all": the app starts with it selected.
            ["ListCollectionLevelDTO"] = new JArray(new[] { new JObject { ["CollectionLevelId"] = 0, ["TxtDescr"] = "All Levels", ["AssocId"] = caller.AssociationId } }
                .Concat(store.Table("board-collection-levels").Where(l => (int)l["AssocId"] == caller.AssociationId).Select(l => (JObject)l.DeepClone()))),
            ["ListCollectionHoldReasonDTO"] = new JArray(new[] { new JObject { ["CollHoldReasonId"] = -1, ["TxtHoldReason"] = "All Hold Reasons", ["NumHoldDays"] = 0 } }
                .Concat(store.Table("board-collection-holdreasons").Select(h => (JObject)h.DeepClone())))
        })));

        MapBoard(api, store, Receivables + "GetBoardAccountReceivableList/", (body, caller) =>
        {
            var holdReasonId = (int?)body["HoldReasonID"] ?? -1;
            var levelId = (int?)body["CollectionLevelID"] ?? 0;
            var received = (int?)body["PartialPayment"] == 1;
            var days = (int?)body["Days"] ?? 0;
            var search = ((string)body["AdditionalSearch"])?.Trim();
            var accounts = store.Table("properties").Where(p => (int)p["AssociationID"] == caller.AssociationId)
                .Select(p => Receivable(store, p))
                .Where(a => a.Balance != 0)
                // -1 all hold reasons, 0 the accounts without a hold; a level of 0 or less all levels.
                .Where(a => holdReasonId < 0 || ((int?)a.Hold?["CollHoldReasonId"] ?? 0) == holdReasonId)
                .Where(a => levelId <= 0 || (int?)a.Level?["CollectionLevelId"] == levelId)
                // Within N days: a payment received in the last N days, or none; without days,
                // "received" keeps the accounts with any payment on file.
                .Where(a => days > 0 ? (a.LastPayment >= DateTime.Today.AddDays(-days)) == received : !received || a.LastPayment != null)
                .Where(a => string.IsNullOrEmpty(search) || new[] { a.Name, a.Name2, Address(a.Property), (string)a.Property["AccountNumber"] }
                    .Any(text => text?.Contains(search, StringComparison.OrdinalIgnoreCase) == true))
                .OrderByDescending(a => a.Balance);
            return Json.Ok(Answer(new JObject
            {
                ["ListBoardAccountReceivableResponse"] = new JArray(accounts.Select(a => new JObject
                {
                    ["PropertyID"] = EncryptionService.EncryptData(a.Property["PropertyID"].ToString()),
                    ["PropertyName"] = a.Name,
                    ["PropertyName2"] = a.Name2,
                    ["Unit"] = a.Property["Unit"],
                    ["StreetNo"] = a.Property["StreetNumber"],
                    ["PropertyAddress"] = a.Property["StreetAddress"],
                    ["TotalViolations"] = ViolationsOf(store, a.Property).Count(),
                    ["TotalWorkOrders"] = WorkOrdersOf(store, a.Property).Count(),
                    ["CollectionLevel"] = a.Level?["TxtDescr"],
                    ["HoldReason"] = a.Hold?["TxtHoldReason"],
                    ["Account"] = a.Property["AccountNumber"],
                    ["ResumeCollection"] = a.Resume ?? default(DateTime),
                    ["BalanceLastPaid"] = a.Balance,
                    ["LastPaymentDate"] = a.LastPayment,
                    ["BalanceLastPaidDate"] = a.LastPayment?.ToString("MM/dd/yyyy")
                }))
            }));
        });

        MapBoard(api, store, Receivables + "GetBoardARCViolation/", (body, caller) =>
        {
            var property = Account(store, caller, (string)body["PropertyID2"]);
            if (property == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The account was not found in your association.");
            }
            var violations = ViolationsOf(store, property).OrderByDescending(v => (DateTime)v["Date"]).Select(v => new JObject
            {
                ["ViolationID"] = EncryptionService.EncryptData(v["ViolationID"].ToString()),
                ["Date"] = v["Date"],
                ["Type"] = v["Type"],
                ["Description"] = v["Description"],
                ["CorrespondenceDescription"] = v["CorrespondenceDescription"],
                ["Status"] = v["Status"],
                ["Comment"] = v["Comment"],
                ["ViolationDescription"] = v["Type"],
                ["AccountNo"] = property["AccountNumber"],
                ["StreetNo"] = property["StreetNumber"],
                ["Unit"] = property["Unit"],
                ["Address"] = property["StreetAddress"],
                ["ListSubViolationDescriptionDTO"] = v["SubViolations"] ?? new JArray()
            });
            return Json.Ok(Answer(new JObject { ["BoardTaskViolationsListResponse"] = new JArray(violations) }));
        });

        MapBoard(api, store, Receivables + "GetViolationDetailOfBoardAccountReceivables/", (body, caller) =>
        {
            var violation = BoardViolation(store, caller, (string)body["ViolationID"]);
            if (violation == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The violation was not found.");
            }
            // The account's own details, as its owner sees them.
            var property = store.Table("properties").First(p => (int)p["PropertyID"] == (int)violation["PropertyID"]);
            return Json.Ok(ViolationsEndpoints.Detail(store, violation, property));
        });

        MapBoard(api, store, Receivables + "GetBoardARCWorkOrder/", (body, caller) =>
        {
            var property = Account(store, caller, (string)body["PropertyID2"]);
            if (property == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The account was not found in your association.");
            }
            var orders = WorkOrdersOf(store, property).OrderByDescending(o => (DateTime?)o["IssuedDate"]).Select(o => new JObject
            {
                ["WorkOrderID"] = EncryptionService.EncryptData(o["WorkOrderID"].ToString()),
                ["IssuedDate"] = o["IssuedDate"],
                ["DueDate"] = o["DueDate"],
                ["WorkOrderDescription"] = o["WorkOrderDescription"],
                ["Status"] = store.Table("workorderstatuses").FirstOrDefault(s => (int)s["numWorkOrderStatusID"] == (int)o["StatusID"])?["txtStatusDescr"],
                ["CategoryName"] = o["CategoryName"],
                ["MaintenanceItem"] = o["MaintenanceItem"]
            });
            return Json.Ok(Answer(new JObject { ["ListWorkOrderListDTO"] = new JArray(orders) }));
        });

        MapBoard(api, store, Receivables + "GetBoardARCCollection/", (body, caller) =>
        {
            var property = Account(store, caller, (string)body["PropertyID2"]);
            if (property == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The account was not found in your association.");
            }
            var actions = CollectionsOf(store, property).OrderByDescending(c => (DateTime)c["CreatedDate"]).Select(c => new JObject
            {
                ["CreatedDate"] = c["CreatedDate"],
                ["Action"] = c["Action"],
                ["FromDescription"] = c["FromDescription"],
                ["ToDescription"] = c["ToDescription"],
                ["UserName"] = c["UserName"]
            });
            return Json.Ok(Answer(new JObject { ["ListCollectionDTO"] = new JArray(actions) }));
        });

        MapBoard(api, store, Receivables + "GetARCAccountLeader/", (body, caller) =>
        {
            var property = Account(store, caller, (string)body["UserVerficationDTO"]?["PropertyID2"]);
            if (property == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The account was not found in your association.");
            }
            // HistoryID is the number of years shown; 100 is all of the history.
            if (!int.TryParse((string)body["HistoryID"], out var years) || years <= 0)
            {
                return Json.Error(StatusCodes.Status400BadRequest, "HistoryID must be a number of years.");
            }
            var from = years >= 100 ? DateTime.MinValue : DateTime.Today.AddYears(-years).AddDays(1);
            var lines = LedgerOf(store, property).ToList();
            return Json.Ok(Answer(new JObject
            {
                ["PreviousBalance"] = Money(lines.Where(l => (DateTime)l["Trandate"] < from).Sum(l => (decimal)l["Amount"])),
                ["BalanceDateThrough"] = from == DateTime.MinValue ? from : from.AddDays(-1),
                ["ListLedgerPropertyDTO"] = new JArray(lines.Where(l => (DateTime)l["Trandate"] >= from)
                    .OrderBy(l => (DateTime)l["Trandate"]).ThenBy(l => (int)l["PropertyTranId"])
                    .Select(l => new JObject
                    {
                        ["TransactionId"] = l["PropertyTranId"],
                        ["Date"] = l["Trandate"],
                        ["Description"] = l["Descr"],
                        ["CheckNumber"] = l["CheckNumber"],
                        ["MoneyAmount"] = Money((decimal)l["Amount"])
                    }))
            }));
        });

        MapBoard(api, store, Invoices + "GetListOfInvoices", (body, caller) =>
        {
            // One row per transaction: the invoice ("I", its total) and each credit ("C", negative).
            var rows = Waiting(store, caller).OrderBy(i => (DateTime)i["DueDate"]).ThenBy(i => (int)i["InvoiceID"])
                .SelectMany(i => new[] { (Type: "I", Amount: Total(i)) }.Concat(Lines(i, "C").Select(l => (Type: "C", Amount: -(decimal)l["Amount"])))
                    .Select(t => new JObject
                    {
                        ["InvoiceID"] = i["InvoiceID"].ToString(),
                        ["TransType"] = t.Type,
                        ["MnyAmount"] = Money(t.Amount),
                        ["MnyInvoiceTotal"] = Total(i),
                        ["VendorID"] = i["VendorID"].ToString(),
                        ["VendorName"] = Vendor(store, i)?["VendorName"],
                        ["DueDate"] = i["DueDate"],
                        ["InvoiceDate"] = i["InvoiceDate"]
                    }));
            return Json.Ok(Answer(new JObject { ["BoardInvoiceList"] = new JArray(rows) }));
        });

        MapBoard(api, store, Invoices + "GetInvoiceDetail", (body, caller) =>
        {
            var invoice = InvoiceOf(store, caller, (string)body["InvoiceID"]);
            if (invoice == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The invoice was not found.");
            }
            var credits = Lines(invoice, "C").Sum(l => (decimal)l["Amount"]);
            var vendor = Vendor(store, invoice);
            return Json.Ok(Answer(new JObject
            {
                ["VendorID"] = invoice["VendorID"].ToString(),
                ["VendorName"] = vendor?["VendorName"],
                ["txtDBA"] = vendor?["txtDBA"],
                ["Description"] = invoice["Description"],
                ["TransactionType"] = "Invoice",
                ["TotalExpence"] = Total(invoice),
                ["RecentInvoiceCount"] = PaymentsTo(store, caller, (string)invoice["VendorID"]).Count(),
                ["ShowApproverBoardInvoiceApproval"] = 1,
                ["Invoice"] = new JObject
                {
                    ["MnyInvoiceTotal"] = Total(invoice),
                    ["NetAmount"] = Money(Total(invoice) - credits),
                    ["HasCredits"] = credits > 0,
                    ["InvoiceDate"] = invoice["InvoiceDate"],
                    ["DueDate"] = invoice["DueDate"],
                    ["InvoiceExpenseGlToBoard"] = invoice["InvoiceExpenseGlToBoard"],
                    ["InvoiceNumber"] = invoice["InvoiceNumber"],
                    ["ImageLinksID"] = new JArray(AttachmentsOf(store, invoice).Select(a => a["ImageLinkID"]))
                },
                ["ListVendorAccountInformationDTO"] = new JArray(((JArray)invoice["Lines"]).Select(l => l.DeepClone()))
            }));
        });

        MapBoard(api, store, Invoices + "GetInvoiceAttachment", (body, caller) =>
        {
            var invoice = InvoiceOf(store, caller, (string)body["InvoiceID"]);
            var attachments = (body["ImageLinksID"] as JArray ?? new JArray()).Select(id => invoice == null ? null
                : AttachmentsOf(store, invoice).FirstOrDefault(a => (int)a["ImageLinkID"] == (int)id)).ToList();
            // In the order asked for: the app pairs the n-th file with the n-th id.
            if (attachments.Count == 0 || attachments.Contains(null))
            {
                return Json.Error(StatusCodes.Status404NotFound, "The invoice image was not found.");
            }
            return Json.Ok(Answer(new JObject
            {
                ["ListInvoiceAttachmentDTO"] = new JArray(attachments.Select(a => new JObject
                {
                    ["Id"] = a["ImageLinkID"].ToString(),
                    ["AttachmentToBase64String"] = a["AttachmentToBase64String"],
                    ["FileType"] = a["FileType"],
                    ["FileName"] = a["FileName"]
                }))
            }));
        });

        MapBoard(api, store, Invoices + "ApproveInvoice", (body, caller) => Decide(store, caller, body, true));

        MapBoard(api, store, Invoices + "DeclineInvoice", (body, caller) => Decide(store, caller, body, false));

        MapBoard(api, store, Invoices + "GetPriorApprovers", (body, caller) =>
        {
            var invoice = InvoiceOf(store, caller, (string)body["InvoiceID"]);
            if (invoice == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The invoice was not found.");
            }
            return Json.Ok(Answer(new JObject
            {
                ["ListInvoiceApproverDTO"] = new JArray(((JArray)invoice["Approvers"]).OrderBy(a => (DateTime)a["ApproveDate"]).Select(a => new JObject
                {
                    ["ApproveDate"] = a["ApproveDate"],
                    ["ApproverName"] = a["ApproverName"],
                    ["IsApproved"] = a["IsApproved"]
                }))
            }));
        });

        MapBoard(api, store, Invoices + "GetVendorRecentPayment", (body, caller) =>
        {
            var payments = PaymentsTo(store, caller, (string)body["VendorID"]).OrderByDescending(p => (DateTime)p["TransactionDate"]).Select(p =>
            {
                var paid = PaidInvoices(store, p).ToList();
                var single = paid.Count == 1 ? paid[0].Invoice : null;
                return new JObject
                {
                    ["VendorName"] = store.Table("board-vendors").FirstOrDefault(v => (int)v["VendorID"] == (int)p["VendorID"])?["VendorName"],
                    ["TransactionDate"] = p["TransactionDate"],
                    ["Amount"] = Money(paid.Sum(i => i.Amount)),
                    ["InvoiceNumber"] = single?["InvoiceNumber"],
                    ["InvoiceID"] = (int?)single?["InvoiceID"] ?? 0,
                    ["InvoicesPaid"] = paid.Count,
                    ["TransactionID"] = p["TransactionID"],
                    ["Description"] = $"Check {p["CheckNumber"]} - " + (single == null ? "Multiple Invoices" : (string)single["Description"]),
                    ["InvoiceTotal"] = Money(paid.Sum(i => Total(i.Invoice)))
                };
            });
            return Json.Ok(Answer(new JObject { ["ListInvoiceVendorRecentDTO"] = new JArray(payments) }));
        });

        MapBoard(api, store, Invoices + "GetMultipleInvoice", (body, caller) =>
        {
            var payment = store.Table("board-vendor-payments")
                .FirstOrDefault(p => (int)p["TransactionID"] == ((int?)body["TransactionID"] ?? 0) && (int)p["AssociationID"] == caller.AssociationId);
            if (payment == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The payment was not found.");
            }
            return Json.Ok(Answer(new JObject
            {
                ["LstInvoice"] = new JArray(PaidInvoices(store, payment).Select(i => new JObject
                {
                    ["Decription"] = $"{i.Invoice["InvoiceNumber"]} - {i.Invoice["Description"]}",
                    ["InvoiceTotal"] = Total(i.Invoice),
                    ["Amount"] = Money(i.Amount)
                }))
            }));
        });
    }

    /// <summary>
    /// A violation of an account in the association the caller is a board member of, by its id
    /// sent encrypted or plain; null when there is none.
    /// </summary>
    public static JObject BoardViolation(Store store, Caller caller, string violationId)
    {
        var id = int.TryParse(EncryptionService.DecryptData(violationId ?? ""), out var value) ? value : 0;
        return caller.IsBoardMember
            ? store.Table("violations").FirstOrDefault(v => (int)v["ViolationID"] == id && (int)v["AssociationID"] == caller.AssociationId)
            : null;
    }

    /// <summary>
    /// Maps a POST that a board member of the caller's association may call; others get 403, which the
    /// app reports as no access to the module.
    /// </summary>
    private static void MapBoard(RouteGroupBuilder api, Store store, string path, Func<JObject, Caller, IResult> handler) =>
        api.MapAuthPost(path, store, async (request, caller) =>
        {
            if (!caller.IsBoardMember)
            {
                return Json.Error(StatusCodes.Status403Forbidden, "Only board members of the association can see this.");
            }
            var body = await Json.Read(request) ?? new JObject();
            lock (store.Sync)
            {
                return handler(body, caller);
            }
        });

    private record ArAccount(JObject Property, string Name, string Name2, decimal Balance, DateTime? LastPayment, JObject Level, JObject Hold, DateTime? Resume);

    /// <summary>
    /// An account's balance and last payment from its ledger up to today, its collection level
    /// (the last level set) and its hold (the last hold placed, unless released or over).
    /// </summary>
    private static ArAccount Receivable(Store store, JObject property)
    {
        var lines = LedgerOf(store, property).Where(l => (DateTime)l["Trandate"] <= DateTime.Today).ToList();
        var history = CollectionsOf(store, property).OrderBy(c => (DateTime)c["CreatedDate"]).ToList();
        var levelId = (int?)history.LastOrDefault(c => c["CollectionLevelId"] != null)?["CollectionLevelId"];
        var hold = history.LastOrDefault(c => c["CollHoldReasonId"] != null || (string)c["Action"] == "Hold released");
        var onHold = hold?["CollHoldReasonId"] != null && (DateTime)hold["ResumeDate"] > DateTime.Today;
        var owner = store.Table("users").FirstOrDefault(u => (bool?)u["IsTenant"] != true && (u["PropertyIDs"] as JArray)?.Any(p => (int)p == (int)property["PropertyID"]) == true);
        var additional = (string)store.Table("residents").FirstOrDefault(r => (int?)r["PropertyID"] == (int)property["PropertyID"] && (int?)r["WebLoginID"] == (int?)owner?["WebLoginID"])?["AdditionalOwner"];
        return new ArAccount(property,
            owner != null ? $"{owner["FirstName"]} {owner["LastName"]}" : $"{property["OwnerFirstName"]} {property["OwnerLastName"]}".Trim(),
            additional ?? "",
            Money(lines.Sum(l => (decimal)l["Amount"])),
            lines.Where(l => (decimal)l["Amount"] < 0).Select(l => (DateTime?)l["Trandate"]).Max(),
            store.Table("board-collection-levels").FirstOrDefault(l => (int)l["CollectionLevelId"] == levelId),
            onHold ? store.Table("board-collection-holdreasons").FirstOrDefault(h => (int)h["CollHoldReasonId"] == (int)hold["CollHoldReasonId"]) : null,
            onHold ? (DateTime)hold["ResumeDate"] : null);
    }

    /// <summary>An account of the caller's association by its encrypted (or plain) id.</summary>
    private static JObject Account(Store store, Caller caller, string propertyId) =>
        int.TryParse(EncryptionService.DecryptData(propertyId ?? ""), out var id)
            ? store.Table("properties").FirstOrDefault(p => (int)p["PropertyID"] == id && (int)p["AssociationID"] == caller.AssociationId)
            : null;

    private static string Address(JObject property) => $"{property["StreetNumber"]} {property["StreetAddress"]} {property["Unit"]}".Trim();

    private static IEnumerable<JObject> LedgerOf(Store store, JObject property) =>
        store.Table("ledger").Where(l => (int)l["PropertyID"] == (int)property["PropertyID"]);

    private static IEnumerable<JObject> ViolationsOf(Store store, JObject property) =>
        store.Table("violations").Where(v => (int)v["PropertyID"] == (int)property["PropertyID"]);

    private static IEnumerable<JObject> WorkOrdersOf(Store store, JObject property) =>
        store.Table("workorders").Where(o => (int)o["PropertyID"] == (int)property["PropertyID"]);

    private static IEnumerable<JObject> CollectionsOf(Store store, JObject property) =>
        store.Table("board-collections").Where(c => (int)c["PropertyID"] == (int)property["PropertyID"]);

    /// <summary>
    /// The invoices of the caller's association that wait for the caller: pending and not yet
    /// approved or declined by them.
    /// </summary>
    internal static IEnumerable<JObject> Waiting(Store store, Caller caller) =>
        store.Table("board-invoices").Where(i => (int)i["AssociationID"] == caller.AssociationId && (string)i["Status"] == "Pending"
            && ((JArray)i["Approvers"]).All(a => (int)a["WebLoginID"] != caller.WebLoginId));

    private static JObject InvoiceOf(Store store, Caller caller, string invoiceId) =>
        int.TryParse(invoiceId, out var id)
            ? store.Table("board-invoices").FirstOrDefault(i => (int)i["InvoiceID"] == id && (int)i["AssociationID"] == caller.AssociationId)
            : null;

    /// <summary>The distribution lines of one kind: "D" charges, "C" credits (positive amounts).</summary>
    private static IEnumerable<JToken> Lines(JObject invoice, string kind) =>
        ((JArray)invoice["Lines"]).Where(l => (string)l["TransactionType"] == kind);

    private static decimal Total(JObject invoice) => Money(Lines(invoice, "D").Sum(l => (decimal)l["Amount"]));

    /// <summary>An amount in cents, so it goes out with two decimals ("2220.00").</summary>
    private static decimal Money(decimal amount) => decimal.Round(amount, 2) + 0.00m;

    private static JObject Vendor(Store store, JObject invoice) =>
        store.Table("board-vendors").FirstOrDefault(v => (int)v["VendorID"] == (int)invoice["VendorID"]);

    private static IEnumerable<JObject> AttachmentsOf(Store store, JObject invoice) =>
        store.Table("board-invoice-attachments").Where(a => (int)a["InvoiceID"] == (int)invoice["InvoiceID"]).OrderBy(a => (int)a["ImageLinkID"]);

    private static IEnumerable<JObject> PaymentsTo(Store store, Caller caller, string vendorId) =>
        store.Table("board-vendor-payments").Where(p => p["VendorID"].ToString() == vendorId && (int)p["AssociationID"] == caller.AssociationId);

    private static IEnumerable<(JObject Invoice, decimal Amount)> PaidInvoices(Store store, JObject payment) =>
        ((JArray)payment["Invoices"]).Select(p => (store.Table("board-invoices").First(i => (int)i["InvoiceID"] == (int)p["InvoiceID"]), (decimal)p["Amount"]));

    /// <summary>
    /// Stores the caller's approval or decline (with its reason) among the invoice's approvers. A
    /// decline ends the invoice's approval; enough approvals approve it.
    /// </summary>
    private static IResult Decide(Store store, Caller caller, JObject body, bool approve)
    {
        var invoice = Waiting(store, caller).FirstOrDefault(i => i["InvoiceID"].ToString() == (string)body["InvoiceID"]);
        if (invoice == null)
        {
            return Json.Invalid("This invoice is not waiting for your approval.", new { Saved = false });
        }
        var reason = ((string)body["DeclineReason"])?.Trim();
        if (!approve && string.IsNullOrEmpty(reason))
        {
            return Json.Invalid("A reason is required to decline an invoice.", new { Saved = false });
        }
        var approvers = (JArray)invoice["Approvers"];
        approvers.Add(new JObject
        {
            ["WebLoginID"] = caller.WebLoginId,
            ["ApproverName"] = $"{caller.User["FirstName"]} {caller.User["LastName"]}",
            ["ApproveDate"] = DateTime.Now,
            ["IsApproved"] = approve ? "Y" : "N",
            ["DeclineReason"] = approve ? null : reason
        });
        if (!approve)
        {
            invoice["Status"] = "Declined";
        }
        else if (approvers.Count(a => (string)a["IsApproved"] == "Y") >= (int)invoice["ApprovalsRequired"])
        {
            invoice["Status"] = "Approved";
        }
        return Json.Ok(Answer(new JObject { ["Saved"] = true }));
    }

    private static JObject Answer(JObject body)
    {
        body["ValidationMessages"] = new JArray();
        body["ExceptionMessages"] = new JArray();
        return body;
    }
}
