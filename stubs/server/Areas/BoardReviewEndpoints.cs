// Stand-in for the app's REST backend: the board's reviews of its association's violations, work
// orders and ACC requests, for board members of the signed-in account's association. They read the
// owner-side tables: "violations", "violationnotes", "violationattachments"; "workorders",
// "workordernotes", "workorderattachments", "workorderstatuses", "workordercategories" (the work
// order types); "accrequests" (Status/StatusID: 1 Open, 2 Pending, 3 Approved, 4 Denied, 5 Closed).
// What only the board sees is in "boardreview-violationfines" (ViolationID, Level, NoticeDate,
// EscalationDays, DefaultAmount, DefaultFrequency, Amount, Frequency, FinesAssessed, ApprovalID,
// FineStartDate), "boardreview-workorders" (WorkOrderID, LocationTypeID, CommonArea, EmailedDate,
// Estimate, VendorContact) and "boardreview-acc" (RequestID, SentToCommitteeDate, Correspondence
// [{NoteDate, TxtNote}], CommitteeNotes [{ArcNoteId, CreatedDate, TxtName, TxtNote}], ResponseID,
// ResponseDate, ResponseDetail, ReadBy {WebLoginID: date}).
using System.Globalization;
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

public static class BoardReviewEndpoints
{
    private const string Fines = "boardreview-violationfines";
    private const string OrderInfo = "boardreview-workorders";
    private const string AccReviews = "boardreview-acc";

    /// <summary>
    /// The work-order locations the filter offers; the first stands for every location.
    /// </summary>
    private static readonly (string Id, string Text)[] Locations = { ("All", "All"), ("Unit", "Homeowner Unit"), ("CommonArea", "Common Area") };

    /// <summary>
    /// The statuses of an ACC request (the StatusID of "accrequests").
    /// </summary>
    private static readonly string[] AccStatuses = { "Open", "Pending", "Approved", "Denied", "Closed" };

    /// <summary>
    /// An ACC request still open this many days after it was filed is approved automatically.
    /// </summary>
    private const int AutoApproveDays = 45;

    public static void Map(RouteGroupBuilder api, Store store)
    {
        MapViolations(api, store);
        MapWorkOrders(api, store);
        MapAcc(api, store);
    }

    private static void MapViolations(RouteGroupBuilder api, Store store)
    {
        // SearchOption: 0 open without fines, 1 fines awaiting the board's approval, 2 approved
        // (active) fines, 3 every open violation.
        MapBoard(api, store, "BoardViolationService/GetBoardViolationList", async (request, caller) =>
        {
            var option = (int?)(await Json.Read(request))?["SearchOption"] ?? -1;
            if (option < 0 || option > 3)
            {
                return Json.Invalid("Choose which violations to view.");
            }
            lock (store.Sync)
            {
                var rows = store.Table("violations")
                    .Where(v => (int)v["AssociationID"] == caller.AssociationId && (string)v["Status"] == "Open")
                    .Select(v => (Violation: v, Fine: FineOf(store, v)))
                    .Where(x => option == 3 || option == Stage(x.Fine))
                    .OrderByDescending(x => (DateTime)x.Violation["Date"])
                    .Select(x => ViolationRow(store, x.Violation, x.Fine, option));
                return Json.Ok(Answer(new JObject { ["ListBoardViolationListDTO"] = new JArray(rows) }));
            }
        });

        MapBoard(api, store, "BoardViolationService/GetBoardViolationDetailByID", async (request, caller) =>
        {
            var violation = FindViolation(store, caller, (string)(await Json.Read(request))?["ViolationID"]);
            if (violation == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The violation was not found.");
            }
            lock (store.Sync)
            {
                var id = (int)violation["ViolationID"];
                var property = PropertyOf(store, (int)violation["PropertyID"]);
                var notes = store.Table("violationnotes").Where(n => (int)n["ViolationID"] == id)
                    .OrderByDescending(n => (DateTime)n["Date"])
                    .Select(n => new JObject { ["Date"] = n["Date"], ["Note"] = n["Note"] ?? "", ["NoteType"] = n["NoteType"] });
                var attachments = store.Table("violationattachments").Where(a => (int)a["ViolationID"] == id)
                    .Select(a => new JObject
                    {
                        ["ImageLinkID"] = Encrypt(a["ImageLinkID"]),
                        ["Filename"] = a["Filename"],
                        ["FileSize"] = a["FileSize"],
                        ["CreatedDate"] = a["CreatedDate"],
                        ["DocType"] = a["DocType"],
                        ["FileExtension"] = a["FileExtension"]
                    });
                return Json.Ok(Answer(new JObject
                {
                    ["IsNotEditableViolationsComment"] = true,
                    ["ViolationID"] = Encrypt(id),
                    ["Date"] = violation["Date"],
                    ["Type"] = violation["Type"],
                    ["Description"] = violation["Description"],
                    ["CorrespondenceDescription"] = violation["CorrespondenceDescription"],
                    ["Status"] = violation["Status"],
                    ["ColorCode"] = violation["ColorCode"],
                    ["Comment"] = violation["Comment"],
                    ["AccountNo"] = property["AccountNumber"],
                    ["StreetNo"] = property["StreetNumber"],
                    ["Unit"] = property["Unit"],
                    ["Address1"] = property["StreetAddress"],
                    ["ListViolationAttachmentResponse"] = new JArray(attachments),
                    ["ListViolationsNoteResponse"] = new JArray(notes),
                    ["ListSubViolationDescriptionDTO"] = violation["SubViolations"] ?? new JArray()
                }));
            }
        });

        MapBoard(api, store, "BoardViolationService/GetBoardViolationAttachment", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var violation = FindViolation(store, caller, (string)body?["ViolationID"]);
            var attachmentId = Id((string)body?["ViolationAttachmentID"]);
            JObject attachment;
            lock (store.Sync)
            {
                attachment = violation == null ? null : store.Table("violationattachments")
                    .FirstOrDefault(a => (int)a["ImageLinkID"] == attachmentId && (int)a["ViolationID"] == (int)violation["ViolationID"]);
            }
            if (attachment == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The attachment was not found.");
            }
            return Json.Ok(Answer(new JObject
            {
                ["AttachmentToBase64String"] = attachment["AttachmentToBase64String"],
                ["Filename"] = attachment["Filename"],
                ["FileSize"] = attachment["FileSize"]
            }));
        });
    }

    /// <summary>
    /// Where a violation's fine stands: 0 none assessed, 1 assessed and awaiting the board's
    /// approval, 2 approved (active).
    /// </summary>
    private static int Stage(JObject fine) =>
        ((int?)fine?["FinesAssessed"] ?? 0) == 0 ? 0 : ((int?)fine["ApprovalID"] ?? 0) > 0 ? 2 : 1;

    private static JObject FineOf(Store store, JObject violation) =>
        store.Table(Fines).FirstOrDefault(f => (int)f["ViolationID"] == (int)violation["ViolationID"]);

    private static JObject ViolationRow(Store store, JObject violation, JObject fine, int option)
    {
        var property = PropertyOf(store, (int)violation["PropertyID"]);
        var subViolations = (violation["SubViolations"] as JArray)?.Select(s => $"{s["SubViolationName"]} - {s["SubViolationDescription"]}").ToList();
        return new JObject
        {
            ["CorrespondenceID"] = Encrypt(violation["ViolationID"]),
            ["PropertyID"] = Encrypt(property["PropertyID"]),
            ["PropertyName"] = OwnerName(store, property),
            ["PropertyAddress"] = property["StreetAddress"],
            ["StreetNo"] = property["StreetNumber"],
            ["UnitNo"] = property["Unit"],
            ["AccountNo"] = property["AccountNumber"],
            ["TxtViolation"] = violation["Type"],
            ["Violation"] = violation["Description"],
            ["PostedDate"] = violation["Date"],
            ["Level"] = (string)fine?["Level"] ?? "Courtesy Notice",
            ["ViolationItemsList"] = new JArray(subViolations?.Count > 0 ? subViolations : new List<string> { (string)violation["Description"] }),
            ["ViolationItemsListData"] = new JArray(),
            ["SearchType"] = option,
            ["NoteDate"] = (DateTime?)fine?["NoticeDate"] ?? (DateTime)violation["Date"],
            ["EscalationDays"] = (int?)fine?["EscalationDays"] ?? 0,
            ["DefaultAmount"] = (decimal?)fine?["DefaultAmount"] ?? 0m,
            ["DefaultFrequency"] = (int?)fine?["DefaultFrequency"] ?? 0,
            ["Amount"] = (decimal?)fine?["Amount"] ?? 0m,
            ["NumFrequency"] = (int?)fine?["Frequency"] ?? 0,
            ["NumAccessFine"] = (int?)fine?["FinesAssessed"] ?? 0,
            ["ApprovalID"] = (int?)fine?["ApprovalID"] ?? 0,
            ["ActualStartDate"] = (DateTime?)fine?["FineStartDate"] ?? DateTime.MinValue,
            ["FineStartsOn"] = (DateTime?)fine?["FineStartDate"] ?? DateTime.MinValue
        };
    }

    /// <summary>
    /// A violation of any property of the caller's association, by its id sent encrypted or plain.
    /// </summary>
    private static JObject FindViolation(Store store, Caller caller, string violationId)
    {
        var id = Id(violationId);
        lock (store.Sync)
        {
            return store.Table("violations").FirstOrDefault(v => (int)v["ViolationID"] == id && (int)v["AssociationID"] == caller.AssociationId);
        }
    }

    private static void MapWorkOrders(RouteGroupBuilder api, Store store)
    {
        MapBoard(api, store, "BoardWorkOrderService/GetWOLocationTypeList/", (request, caller) =>
            Task.FromResult(Json.Ok(Answer(new JObject
            {
                ["ListWOLocationTypeDTO"] = new JArray(Locations.Select(l => new JObject { ["WOLocationTypeID"] = l.Id, ["txtDescr"] = l.Text }))
            }))));

        // The work-order types are the association's maintenance categories.
        MapBoard(api, store, "BoardWorkOrderService/GetWorkOrderTypeList/", (request, caller) =>
        {
            lock (store.Sync)
            {
                var types = store.Table("workordercategories").Where(c => (int)c["AssociationID"] == caller.AssociationId)
                    .OrderBy(c => (string)c["txtCategoryName"])
                    .Select(c => new JObject { ["numWorkOrderTypeID"] = c["numPortfolioMaintenanceItemCategoryID"], ["txtDescr"] = c["txtCategoryName"] });
                return Task.FromResult(Json.Ok(Answer(new JObject { ["ListWOTypeDTO"] = new JArray(types) })));
            }
        });

        // numWorkOrderStatusID: a status id, "-1" every open one, none: any. txtContactType: "All",
        // "AllOpen" (open ones) or a location id. numWorkOrderTypeID: a type id or none. The
        // orders issued From..To (MM/dd/yyyy, both days included).
        MapBoard(api, store, "BoardWorkOrderService/GetBoardWorkOrder/", async (request, caller) =>
        {
            var body = await Json.Read(request);
            if (!TryDate((string)body?["FromDate"], out var from) || !TryDate((string)body?["ToDate"], out var to) || from > to)
            {
                return Json.Invalid("Enter a valid date range.", new { ListBoardWorkOrderResponseDTO = new JArray() });
            }
            var status = (string)body["numWorkOrderStatusID"];
            var location = (string)body["txtContactType"];
            var type = (string)body["numWorkOrderTypeID"];
            lock (store.Sync)
            {
                var rows = store.Table("workorders").Where(o => (int)o["AssociationID"] == caller.AssociationId)
                    .Where(o => ((DateTime)o["IssuedDate"]).Date >= from && ((DateTime)o["IssuedDate"]).Date <= to)
                    .Where(o => string.IsNullOrEmpty(status) || (status == "-1" ? !IsClosed(store, o) : StatusOf(store, o)?["numWorkOrderStatusID"]?.ToString() == status))
                    .Where(o => string.IsNullOrEmpty(location) || location == "All" || (location == "AllOpen" ? !IsClosed(store, o) : LocationOf(store, o) == location))
                    .Where(o => string.IsNullOrEmpty(type) || TypeOf(store, o, caller.AssociationId)?.ToString() == type)
                    .OrderByDescending(o => (DateTime)o["IssuedDate"])
                    .Select(o => OrderRow(store, o, false));
                return Json.Ok(Answer(new JObject { ["ListBoardWorkOrderResponseDTO"] = new JArray(rows), ["IsUpdateAllowed"] = true }));
            }
        });

        MapBoard(api, store, "BoardWorkOrderService/GetBoardWorkOrderDetail/", async (request, caller) =>
        {
            var order = FindOrder(store, caller, (string)(await Json.Read(request))?["WorkOrderID"]);
            if (order == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The work order was not found.");
            }
            lock (store.Sync)
            {
                return Json.Ok(Answer(new JObject { ["BoardWorkOrderResponseDTO"] = OrderRow(store, order, true) }));
            }
        });

        MapBoard(api, store, "BoardWorkOrderService/GetBoardWorkOrderAttachmentByID/", async (request, caller) =>
        {
            var id = Id((string)(await Json.Read(request))?["ID"]);
            JObject attachment;
            lock (store.Sync)
            {
                attachment = store.Table("workorderattachments").FirstOrDefault(a => (int)a["WorkOrderImageID"] == id
                    && FindOrder(store, caller, a["WorkOrderID"].ToString()) != null);
            }
            if (attachment == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The attachment was not found.");
            }
            return Json.Ok(Answer(Attachment(attachment, true)));
        });

        MapBoard(api, store, "BoardWorkOrderService/AddBoardWorkOrderAttachment/", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var order = FindOrder(store, caller, (string)body?["WorkOrderID"]);
            if (order == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The work order was not found.");
            }
            var fileName = Path.GetFileName((string)body["FileName"] ?? "");
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String((string)body["AttachmentToBase64String"] ?? "");
            }
            catch (FormatException)
            {
                bytes = Array.Empty<byte>();
            }
            if (bytes.Length == 0 || string.IsNullOrWhiteSpace(fileName))
            {
                return Json.Invalid("The attachment is empty.", new { Saved = false });
            }
            store.Add("workorderattachments", new JObject
            {
                ["WorkOrderID"] = order["WorkOrderID"],
                ["FileName"] = fileName,
                ["DocType"] = Path.GetExtension(fileName).TrimStart('.').ToLowerInvariant(),
                ["CreatedDate"] = DateTime.Now,
                ["AttachmentToBase64String"] = Convert.ToBase64String(bytes),
                ["FileSize"] = bytes.Length,
                ["WebLoginID"] = caller.WebLoginId
            }, "WorkOrderImageID");
            return Json.Ok(Answer(new JObject { ["Saved"] = true }));
        });

        MapBoard(api, store, "BoardWorkOrderService/AddBoardWorkOrderComment/", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var order = FindOrder(store, caller, (string)body?["WorkOrderID"]);
            if (order == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The work order was not found.");
            }
            var note = ((string)body["Note"])?.Trim();
            if (string.IsNullOrEmpty(note))
            {
                return Json.Invalid("A note is required.", new { Saved = false });
            }
            store.Add("workordernotes", new JObject
            {
                ["WorkOrderID"] = order["WorkOrderID"],
                ["NoteDate"] = DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                ["Note"] = note,
                ["WebLoginID"] = caller.WebLoginId
            }, "WorkOrderNoteID");
            return Json.Ok(Answer(new JObject { ["Saved"] = true }));
        });
    }

    /// <summary>
    /// A work order as the board sees it; the details add its attachments and notes.
    /// </summary>
    private static JObject OrderRow(Store store, JObject order, bool details)
    {
        var id = (int)order["WorkOrderID"];
        var info = store.Table(OrderInfo).FirstOrDefault(i => (int)i["WorkOrderID"] == id);
        var property = PropertyOf(store, (int)order["PropertyID"]);
        var common = LocationOf(store, order) == "CommonArea";
        var vendor = (string)order["Vendor"];
        var status = (string)StatusOf(store, order)?["txtStatusDescr"];
        var row = new JObject
        {
            ["WO"] = Encrypt(id),
            ["Issued"] = order["IssuedDate"],
            ["CreatedDate"] = order["IssuedDate"],
            ["EmailedDate"] = info?["EmailedDate"],
            ["DueDate"] = order["DueDate"],
            ["FollowUpDate"] = order["FollowUpDate"],
            ["WorkOrderDescription"] = order["WorkOrderDescription"],
            ["Status"] = status,
            ["Txtstatusdescr"] = status,
            ["Contact"] = order["Contact"],
            ["Phone"] = order["Phone"],
            ["eMail"] = order["EmailAddress"],
            ["Address"] = order["Address"],
            ["Address2"] = property?["Unit"],
            ["City"] = property?["City"],
            ["State"] = property?["State"],
            ["ZipCode"] = property?["Zip"],
            ["Vendor"] = vendor,
            ["VendorName"] = vendor,
            ["WorkOrderType"] = order["CategoryName"],
            ["mnyEstimate"] = info?["Estimate"],
            ["WorkLocation"] = common ? info["CommonArea"] : order["Address"],
            ["ContactType"] = Locations.First(l => l.Id == (common ? "CommonArea" : "Unit")).Text,
            ["CommonArea"] = common ? info["CommonArea"] : null,
            ["HomeOwner"] = property == null ? "" : OwnerName(store, property),
            ["CreatedBy"] = order["Contact"]
        };
        if (!string.IsNullOrWhiteSpace(vendor))
        {
            var contact = info?["VendorContact"] as JObject ?? new JObject();
            row["VendorDetail"] = new JObject
            {
                ["VendorName"] = vendor,
                ["ContactName"] = contact["ContactName"],
                ["ContactPhone"] = contact["ContactPhone"],
                ["ContactEMail"] = contact["ContactEMail"]
            };
        }
        if (details)
        {
            row["WorkOrderAttachments"] = new JArray(store.Table("workorderattachments").Where(a => (int)a["WorkOrderID"] == id)
                .OrderBy(a => (DateTime?)a["CreatedDate"]).Select(a => Attachment(a, false)));
            row["WorkOrderNotes"] = new JArray(store.Table("workordernotes").Where(n => (int)n["WorkOrderID"] == id)
                .OrderByDescending(n => (int)n["WorkOrderNoteID"]).Select(n => new JObject
                {
                    ["numWorkOrderNotesID"] = n["WorkOrderNoteID"],
                    ["numWorkOrderID"] = id,
                    ["Date"] = n["NoteDate"],
                    ["Note"] = n["Note"],
                    ["numUserID"] = n["WebLoginID"]
                }));
        }
        return row;
    }

    private static JObject Attachment(JObject attachment, bool content)
    {
        var row = new JObject
        {
            ["WorkOrderImageID"] = Encrypt(attachment["WorkOrderImageID"]),
            ["WorkOrderID"] = attachment["WorkOrderID"],
            ["dteCreated"] = attachment["CreatedDate"],
            ["Filename"] = attachment["FileName"],
            ["DocType"] = attachment["DocType"],
            // The board's work-order review shows this number in kilobytes; the store keeps bytes.
            ["FileSize"] = ((int)attachment["FileSize"] + 1023) / 1024
        };
        if (content)
        {
            row["AttachmentToBase64String"] = attachment["AttachmentToBase64String"];
        }
        return row;
    }

    /// <summary>
    /// A work order of the caller's association, by its id sent encrypted or plain.
    /// </summary>
    private static JObject FindOrder(Store store, Caller caller, string workOrderId)
    {
        var id = Id(workOrderId);
        lock (store.Sync)
        {
            return store.Table("workorders").FirstOrDefault(o => (int)o["WorkOrderID"] == id && (int)o["AssociationID"] == caller.AssociationId);
        }
    }

    private static JObject StatusOf(Store store, JObject order) =>
        store.Table("workorderstatuses").FirstOrDefault(s => (int)s["numWorkOrderStatusID"] == (int)order["StatusID"]);

    private static bool IsClosed(Store store, JObject order) => (int?)StatusOf(store, order)?["numClosed"] == 1;

    /// <summary>
    /// "CommonArea" or "Unit" (the default: an owner's order is for their unit).
    /// </summary>
    private static string LocationOf(Store store, JObject order) =>
        (string)store.Table(OrderInfo).FirstOrDefault(i => (int)i["WorkOrderID"] == (int)order["WorkOrderID"])?["LocationTypeID"] ?? "Unit";

    /// <summary>
    /// The order's type: the association's category of its name.
    /// </summary>
    private static int? TypeOf(Store store, JObject order, int associationId) =>
        (int?)store.Table("workordercategories").FirstOrDefault(c => (int)c["AssociationID"] == associationId
            && string.Equals((string)c["txtCategoryName"], (string)order["CategoryName"], StringComparison.OrdinalIgnoreCase))?["numPortfolioMaintenanceItemCategoryID"];

    /// <summary>
    /// The app writes MM/dd/yyyy with the phone's date separator.
    /// </summary>
    private static bool TryDate(string value, out DateTime date) =>
        DateTime.TryParseExact(value, new[] { "MM/dd/yyyy", "MM.dd.yyyy", "MM-dd-yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);

    private static void MapAcc(RouteGroupBuilder api, Store store)
    {
        // SearchOption 1: the requests awaiting a decision (Open, Pending); 2: those decided
        // (Approved, Denied, Closed) From..To, by the day of the committee's response.
        MapBoard(api, store, "BoardACCService/GetBoardACCList", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var option = (int?)body?["SearchOption"] ?? 0;
            var from = ((DateTime?)body?["FromDate"] ?? DateTime.MinValue).Date;
            var to = ((DateTime?)body?["ToDate"] ?? DateTime.MaxValue).Date;
            if (option != 1 && option != 2)
            {
                return Json.Invalid("Choose open or completed requests.");
            }
            lock (store.Sync)
            {
                var rows = store.Table("accrequests").Where(r => (int)r["AssociationID"] == caller.AssociationId)
                    .Where(r => option == 1 ? (int)r["StatusID"] <= 2 : (int)r["StatusID"] >= 3 && DecisionDate(store, r) >= from && DecisionDate(store, r) <= to)
                    .OrderByDescending(r => option == 1 ? (DateTime)r["RequestDate"] : DecisionDate(store, r))
                    .Select(r => AccRow(store, caller, r));
                return Json.Ok(Answer(new JObject { ["ListBoardACCListResponseDTO"] = new JArray(rows) }));
            }
        });

        MapBoard(api, store, "BoardACCService/GetBoardACCDetailByID", async (request, caller) =>
        {
            var row = FindRequest(store, caller, (string)(await Json.Read(request))?["CorrespondenceID"]);
            if (row == null)
            {
                return NotFound();
            }
            lock (store.Sync)
            {
                var review = Review(store, row);
                var property = PropertyOf(store, (int)row["PropertyID"]);
                var requestId = Encrypt(row["RequestID"]);
                var detail = new JObject
                {
                    ["Numarcchairman"] = 0,
                    ["CorreID"] = row["RequestID"],
                    ["ArcResponseID"] = (int?)review["ResponseID"] ?? 0,
                    ["NumStatusID"] = row["StatusID"],
                    ["ArcDetail"] = review["ResponseDetail"],
                    ["PropertyAddress"] = $"{property["StreetNumber"]} {property["StreetAddress"]}",
                    ["ListBoardAccNoteDTO"] = new JArray(Items(row, "Notes").Select(n => new JObject { ["Date"] = n["Date"], ["NoteType"] = n["NoteType"], ["Note"] = n["Note"] })),
                    ["ListBoardACCAttachmentDTO"] = new JArray(Items(row, "Attachments").Select(a => new JObject
                    {
                        ["ImageLinkID"] = Encrypt(a["ImageLinkID"]),
                        ["RequestID"] = requestId,
                        ["CreatedDate"] = a["CreatedDate"],
                        ["DocType"] = a["DocType"],
                        ["FileSize"] = a["FileSize"],
                        ["FileName"] = a["FileName"]
                    })),
                    ["ListACCNoteDTO"] = new JArray(Items(review, "CommitteeNotes").OrderByDescending(n => (DateTime)n["CreatedDate"]).Select(n => new JObject
                    {
                        ["ArcNoteId"] = Encrypt(n["ArcNoteId"]),
                        ["CreatedDate"] = n["CreatedDate"],
                        ["TxtName"] = n["TxtName"],
                        ["TxtNote"] = n["TxtNote"],
                        ["LastReadDate"] = LastRead(review, caller)
                    })),
                    ["ListCorrespondenceDTO"] = new JArray(Items(review, "Correspondence").Select(c => new JObject { ["NoteDate"] = c["NoteDate"], ["TxtNote"] = c["TxtNote"] })),
                    ["ListACCStatusDTO"] = new JArray(AccStatuses.Select((s, i) => new JObject { ["StatusID"] = Encrypt(i + 1), ["StatusDescription"] = s })),
                    ["AddressLine1"] = $"{property["StreetNumber"]} {property["StreetAddress"]}",
                    ["AddressLine2"] = $"{property["City"]}, {property["State"]} {property["Zip"]}",
                    ["Unit"] = property["Unit"],
                    ["AccType"] = row["RequestType"],
                    // Board members of the association sit on its committee and may decide.
                    ["ARCEdit"] = 1,
                    ["CMABoardACCReviewNotesShow"] = Items(review, "Correspondence").Any() ? 1 : 0,
                    ["IsUserAddComment"] = (int)row["StatusID"] == 5 ? 0 : 1,
                    ["ACCReviewCommittee"] = "Architectural Review Committee",
                    // A response once sent is final.
                    ["ISACCBoardDecisionChange"] = 0,
                    ["CompanyName"] = ManagementCompany(store, caller)
                };
                // Opening the request reads its notes.
                var readBy = review["ReadBy"] as JObject ?? (JObject)(review["ReadBy"] = new JObject());
                readBy[caller.WebLoginId.ToString()] = DateTime.Now;
                return Json.Ok(Answer(detail));
            }
        });

        MapBoard(api, store, "BoardACCService/GetBoardACCAttachment", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var row = FindRequest(store, caller, (string)body?["CorrespondenceID"]);
            var id = Id((string)body?["BoardACCAttachmentID"]);
            JObject attachment;
            lock (store.Sync)
            {
                attachment = row == null ? null : Items(row, "Attachments").OfType<JObject>().FirstOrDefault(a => (int)a["ImageLinkID"] == id);
            }
            if (attachment == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The attachment was not found.");
            }
            return Json.Ok(Answer(new JObject
            {
                ["FileSize"] = attachment["FileSize"],
                ["AttachmentToBase64String"] = attachment["AttachmentToBase64String"],
                ["CreatedDate"] = attachment["CreatedDate"],
                ["FileName"] = attachment["FileName"],
                ["FileExtension"] = attachment["FileExtension"]
            }));
        });

        // A board member's note to the committee.
        MapBoard(api, store, "BoardACCService/SaveBoardACCComment", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var row = FindRequest(store, caller, (string)body?["CorrespondenceID"]);
            if (row == null)
            {
                return NotFound();
            }
            var note = ((string)body["ACCNote"])?.Trim();
            if (string.IsNullOrEmpty(note))
            {
                return Json.Invalid("A note is required.", new { Saved = false });
            }
            lock (store.Sync)
            {
                if ((int)row["StatusID"] == 5)
                {
                    return Json.Invalid("The request is closed.", new { Saved = false });
                }
                var notes = Items(Review(store, row), "CommitteeNotes");
                notes.Add(new JObject
                {
                    ["ArcNoteId"] = store.Table(AccReviews).SelectMany(r => Items(r, "CommitteeNotes")).Select(n => (int)n["ArcNoteId"]).DefaultIfEmpty(0).Max() + 1,
                    ["CreatedDate"] = DateTime.Now,
                    ["TxtName"] = $"{caller.User["FirstName"]} {caller.User["LastName"]}",
                    ["TxtNote"] = note,
                    ["WebLoginID"] = caller.WebLoginId
                });
            }
            return Json.Ok(Answer(new JObject { ["Saved"] = true }));
        });

        // The committee's decision: the request takes its status, which the owner sees in the ACC
        // requests list, and the response is kept with the review.
        MapBoard(api, store, "BoardACCService/SaveCommitteeDecision", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var row = FindRequest(store, caller, (string)body?["CorrespondenceID"]);
            if (row == null)
            {
                return NotFound();
            }
            if (!int.TryParse((string)body["StatusID"], out var statusId) || statusId < 1 || statusId > AccStatuses.Length)
            {
                return Json.Invalid("Select a status.", new { Saved = false });
            }
            var detail = ((string)body["ResponseDetail"])?.Trim();
            if (string.IsNullOrEmpty(detail))
            {
                return Json.Invalid("A note is required.", new { Saved = false });
            }
            lock (store.Sync)
            {
                var review = Review(store, row);
                if (((int?)review["ResponseID"] ?? 0) > 0)
                {
                    return Json.Invalid("A response was already sent for this request.", new { Saved = false });
                }
                review["ResponseID"] = store.Table(AccReviews).Select(r => (int?)r["ResponseID"] ?? 0).DefaultIfEmpty(0).Max() + 1;
                review["ResponseDate"] = DateTime.Now;
                review["ResponseDetail"] = detail;
                review["ResponseBy"] = caller.WebLoginId;
                row["StatusID"] = statusId;
                row["Status"] = AccStatuses[statusId - 1];
            }
            return Json.Ok(Answer(new JObject { ["Saved"] = true }));
        });
    }

    private static JObject AccRow(Store store, Caller caller, JObject row)
    {
        var review = Review(store, row);
        var property = PropertyOf(store, (int)row["PropertyID"]);
        var requested = (DateTime)row["RequestDate"];
        var open = (int)row["StatusID"] <= 2;
        var lastRead = LastRead(review, caller);
        var unread = Items(row, "Notes").Count(n => NoteDate(n["Date"]) > lastRead)
                     + Items(review, "CommitteeNotes").Count(n => (DateTime)n["CreatedDate"] > lastRead && (int?)n["WebLoginID"] != caller.WebLoginId);
        var isNew = lastRead == DateTime.MinValue;
        return new JObject
        {
            ["CorrespondenceID"] = Encrypt(row["RequestID"]),
            ["ACCDescription"] = $"{row["RequestType"]}: {row["Description"]}",
            ["PropertyAddress"] = property["StreetAddress"],
            ["PropertyAddress2"] = $"{property["City"]}, {property["State"]}",
            ["StreetNo"] = property["StreetNumber"],
            ["UnitNo"] = property["Unit"],
            ["FormrcvdDate"] = requested,
            ["SentToARCDate"] = (DateTime?)review["SentToCommitteeDate"] ?? DateTime.MinValue,
            ["ARCCreatedDate"] = (DateTime?)review["ResponseDate"] ?? DateTime.MinValue,
            ["AutoApproveDate"] = open ? requested.AddDays(AutoApproveDays) : DateTime.MinValue,
            ["NumAutoApprove"] = open ? 1 : 0,
            ["ApproveAlertDate"] = open ? requested.AddDays(AutoApproveDays - 7) : DateTime.MinValue,
            ["LastReadDate"] = lastRead,
            ["NumUnRead"] = unread,
            ["RedStatus"] = isNew,
            ["YellowStatus"] = !isNew && unread > 0,
            ["IsStatus"] = isNew || unread > 0,
            ["Status"] = row["Status"]
        };
    }

    /// <summary>
    /// The committee's side of a request, made when the board first touches it.
    /// </summary>
    private static JObject Review(Store store, JObject row)
    {
        var review = store.Table(AccReviews).FirstOrDefault(r => (int)r["RequestID"] == (int)row["RequestID"]);
        if (review == null)
        {
            review = new JObject { ["RequestID"] = row["RequestID"] };
            store.Table(AccReviews).Add(review);
        }
        return review;
    }

    /// <summary>
    /// When the request was decided: the day of the committee's response, else of its last note.
    /// </summary>
    private static DateTime DecisionDate(Store store, JObject row) =>
        ((DateTime?)Review(store, row)["ResponseDate"] ?? Items(row, "Notes").Select(n => NoteDate(n["Date"])).DefaultIfEmpty((DateTime)row["RequestDate"]).Max()).Date;

    private static DateTime LastRead(JObject review, Caller caller) =>
        (DateTime?)review["ReadBy"]?[caller.WebLoginId.ToString()] ?? DateTime.MinValue;

    /// <summary>
    /// The requests' notes carry their date as the app shows it ("MM/dd/yyyy hh:mm tt").
    /// </summary>
    private static DateTime NoteDate(JToken value) =>
        value?.Type == JTokenType.Date ? (DateTime)value
        : DateTime.TryParse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.MinValue;

    /// <summary>
    /// A request of the caller's association, by its id sent encrypted or plain.
    /// </summary>
    private static JObject FindRequest(Store store, Caller caller, string requestId)
    {
        var id = Id(requestId);
        lock (store.Sync)
        {
            return store.Table("accrequests").FirstOrDefault(r => (int)r["RequestID"] == id && (int)r["AssociationID"] == caller.AssociationId);
        }
    }

    private static string ManagementCompany(Store store, Caller caller) =>
        (string)store.Table("managementcompanies").FirstOrDefault(c => (c["AssociationIDs"] as JArray)?.Any(a => (int)a == caller.AssociationId) == true)?["ManagementCompnayName"]
        ?? "Management";

    private static JArray Items(JObject row, string name) => row[name] as JArray ?? (JArray)(row[name] = new JArray());

    private static IResult NotFound() => Json.Error(StatusCodes.Status404NotFound, "The request was not found.");

    private static JObject PropertyOf(Store store, int propertyId) =>
        store.Table("properties").FirstOrDefault(p => (int)p["PropertyID"] == propertyId);

    /// <summary>
    /// The owner of a property: the user who signs in to it, else the owner on record.
    /// </summary>
    private static string OwnerName(Store store, JObject property)
    {
        var user = store.Table("users").FirstOrDefault(u => (bool?)u["IsTenant"] != true
            && (u["PropertyIDs"] as JArray)?.Any(p => (int)p == (int)property["PropertyID"]) == true);
        return user != null ? $"{user["FirstName"]} {user["LastName"]}" : $"{property["OwnerFirstName"]} {property["OwnerLastName"]}".Trim();
    }

    /// <summary>
    /// Only board members of the association may review its violations, work orders and requests.
    /// </summary>
    private static void MapBoard(RouteGroupBuilder api, Store store, string pattern, Func<HttpRequest, Caller, Task<IResult>> handler) =>
        api.MapAuthPost(pattern, store, (request, caller) => caller.IsBoardMember
            ? handler(request, caller)
            : Task.FromResult(Json.Error(StatusCodes.Status403Forbidden, "Only board members of the association can review it.")));

    private static string Encrypt(JToken value) => EncryptionService.EncryptData(value.ToString());

    private static int Id(string value) =>
        int.TryParse(EncryptionService.DecryptData(value ?? ""), out var id) ? id : -1;

    private static JObject Answer(JObject body)
    {
        body["ValidationMessages"] = new JArray();
        body["ExceptionMessages"] = new JArray();
        return body;
    }
}
