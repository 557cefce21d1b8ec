// Stand-in for the app's REST backend: architectural (ACC) requests of the signed-in owner's
// account. Table "accrequests" holds one row a request: RequestID (int), AssociationID,
// PropertyID, WebLoginID, RequestTypeID, RequestType (type description), RequestDate, Status,
// StatusID (1 Open, 2 Pending, 3 Approved, 4 Denied, 5 Closed), Description,
// DescriptionHTMLForPDF, Notes [{Date, Note, NoteType}] and Attachments [{ImageLinkID (int),
// FileName, FileSize, CreatedDate, DocType, FileExtension, AttachmentToBase64String}]. The request
// types an association offers are in "accrequesttypes", its request form in "acctemplates".
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

public static class AccRequestsEndpoints
{
    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapAuthPost("ACCRequestService/GetACCRequestType", store, (request, caller) =>
        {
            var config = CoreEndpoints.ConfigFor(caller).ACCRequest;
            var form = Form(store, caller);
            return Task.FromResult(Json.Ok(new
            {
                IsCustomACC = config.IsCustomACCRequest,
                IsFormBuilder = (bool?)form?["IsFormBuilder"] == true,
                IsPaidACC = config.IsACCRequestFee,
                ConvenienceFee = (decimal?)form?["ConvenienceFee"] ?? 0m
            }));
        });

        api.MapAuthPost("ACCRequestService/GetAllACCRequest", store, (request, caller) =>
        {
            var config = CoreEndpoints.ConfigFor(caller).ACCRequest;
            List<JObject> rows;
            lock (store.Sync)
            {
                rows = Requests(store, caller).OrderByDescending(r => (DateTime)r["RequestDate"]).ToList();
            }
            return Task.FromResult(Json.Ok(new
            {
                IsCustomACCRequest = config.IsCustomACCRequest,
                IsACCRequestFee = config.IsACCRequestFee,
                ACCRequestListDTO = rows.Select(r => new
                {
                    RequestID = EncryptionService.EncryptData((string)r["RequestID"]),
                    RequestType = (string)r["RequestType"],
                    RequestDate = (DateTime)r["RequestDate"],
                    Status = (string)r["Status"]
                })
            }));
        });

        api.MapAuthPost("ACCRequestService/GetACCRequestByID", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var row = Find(store, caller, (string)body?["RequestID"]);
            if (row == null)
            {
                return NotFound();
            }
            lock (store.Sync)
            {
                var id = EncryptionService.EncryptData((string)row["RequestID"]);
                return Json.Ok(new
                {
                    RequestID = id,
                    RequestType = (string)row["RequestType"],
                    RequestDate = (DateTime)row["RequestDate"],
                    Status = (string)row["Status"],
                    StatusID = (int)row["StatusID"],
                    Description = (string)row["Description"],
                    IsNotEditableACCRequest = IsClosed(caller, row),
                    ListACCRequestNote = Items(row, "Notes").Select(n => new { Date = (string)n["Date"], Note = (string)n["Note"] ?? "", NoteType = (string)n["NoteType"] }),
                    ListACCRequestAttachment = Items(row, "Attachments").Select(a => new
                    {
                        ImageLinkID = EncryptionService.EncryptData((string)a["ImageLinkID"]),
                        FileName = (string)a["FileName"],
                        FileSize = (int?)a["FileSize"],
                        CreatedDate = (DateTime?)a["CreatedDate"],
                        DocType = (string)a["DocType"],
                        FileExtension = (string)a["FileExtension"],
                        RequestID = id
                    })
                });
            }
        });

        api.MapAuthPost("ACCRequestService/AddACCRequestComment", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var row = Find(store, caller, (string)body?["RequestID"]);
            if (row == null)
            {
                return NotFound();
            }
            var note = ((string)body["Note"])?.Trim();
            if (string.IsNullOrEmpty(note))
            {
                return Json.Invalid("A note is required.", new { Saved = false });
            }
            if (IsClosed(caller, row))
            {
                return Json.Invalid("The request is closed.", new { Saved = false });
            }
            lock (store.Sync)
            {
                Items(row, "Notes").Add(new JObject
                {
                    ["Date"] = DateTime.Now.ToString("MM/dd/yyyy hh:mm tt", CultureInfo.InvariantCulture),
                    ["Note"] = note,
                    ["NoteType"] = "Homeowner"
                });
            }
            return Json.Ok(new { Saved = true, ACCRequestID = EncryptionService.EncryptData((string)row["RequestID"]) });
        });

        api.MapAuthPost("ACCRequestService/AddAccRequestAttachment", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var row = Find(store, caller, (string)body?["RequestID"]);
            if (row == null)
            {
                return NotFound();
            }
            if (IsClosed(caller, row))
            {
                return Json.Invalid("The request is closed.", new { Save = false });
            }
            var attachment = AddAttachment(store, row, (string)body["FileName"], (string)body["AttachmentToBase64String"]);
            if (attachment == null)
            {
                return Json.Invalid("The attachment is empty.", new { Save = false });
            }
            return Json.Ok(new
            {
                ImageLinkID = EncryptionService.EncryptData((string)attachment["ImageLinkID"]),
                RequestID = EncryptionService.EncryptData((string)row["RequestID"]),
                Save = true
            });
        });

        api.MapAuthPost("ACCRequestService/GetACCRequestAttachment", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var row = Find(store, caller, (string)body?["ACCRequestID"]);
            JObject attachment;
            lock (store.Sync)
            {
                attachment = row == null ? null : Items(row, "Attachments").OfType<JObject>()
                    .FirstOrDefault(a => (string)a["ImageLinkID"] == EncryptionService.DecryptData((string)body["ACCAttachmentID"]));
            }
            if (attachment == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The attachment was not found.");
            }
            return Json.Ok(new
            {
                AttachmentToBase64String = (string)attachment["AttachmentToBase64String"],
                Filename = (string)attachment["FileName"],
                FileSize = (long?)attachment["FileSize"]
            });
        });

        api.MapAuthPost("ACCRequestService/GetACCStatusTypes", store, (request, caller) =>
            Task.FromResult(Json.Ok(new
            {
                LstACCStatusDTO = Types(store, caller).Select(t => new { StatusID = (string)t["StatusID"], StatusDescription = (string)t["StatusDescription"] })
            })));

        api.MapAuthPost("ACCRequestService/GetCustomACCRequestTemplate", store, (request, caller) =>
            Task.FromResult(Json.Ok(Template(store, caller))));

        api.MapAuthPost("ACCRequestService/AddACCRequest", store, (request, caller) => AddRequest(request, caller, store));

        api.MapAuthPost("ACCRequestService/AddACCRequestAutoGeneratePDF", store, (request, caller) => AddRequest(request, caller, store));
    }

    /// <summary>
    /// Stores a new open request of the caller's account. The PDF variant also keeps the HTML form
    /// the app built and files a PDF of it with the request as a generated document.
    /// </summary>
    private static async Task<IResult> AddRequest(HttpRequest request, Caller caller, Store store)
    {
        var body = await Json.Read(request);
        var type = Types(store, caller).FirstOrDefault(t => (string)t["StatusID"] == (string)body?["RequestType"]);
        if (type == null)
        {
            return Json.Invalid("Select a request type.", new { Saved = false });
        }
        var description = (string)body["Description"];
        if (string.IsNullOrWhiteSpace(description))
        {
            return Json.Invalid("A description is required.", new { Saved = false });
        }
        var row = store.Add("accrequests", new JObject
        {
            ["RequestID"] = 0,
            ["AssociationID"] = caller.AssociationId,
            ["PropertyID"] = caller.PropertyId,
            ["WebLoginID"] = caller.WebLoginId,
            ["RequestTypeID"] = (string)type["StatusID"],
            ["RequestType"] = (string)type["StatusDescription"],
            ["RequestDate"] = DateTime.Now,
            ["Status"] = "Open",
            ["StatusID"] = 1,
            // The app marks the summary's line breaks as "<br>"; they are kept as text line breaks.
            ["Description"] = description.Replace("<br>", "\n"),
            ["DescriptionHTMLForPDF"] = body["DescriptionHTMLForPDF"],
            ["Notes"] = new JArray(),
            ["Attachments"] = new JArray()
        }, "RequestID");
        var html = (string)body["DescriptionHTMLForPDF"];
        if (!string.IsNullOrEmpty(html))
        {
            AddAttachment(store, row, "ACCRequestForm.pdf", Convert.ToBase64String(Pdf(html)));
        }
        return Json.Ok(new { Saved = true, ACCRequestID = EncryptionService.EncryptData((string)row["RequestID"]) });
    }

    /// <summary>
    /// A one-page PDF of the form's text: a line for each table row or line break of the HTML, the
    /// cells of a row joined by ": ", long lines wrapped.
    /// </summary>
    private static byte[] Pdf(string html)
    {
        var lines = Regex.Split(html, @"</tr>|<br\s*/?>").Select(row => string.Join(": ", Regex.Split(row, "</td>")
                .Select(cell => Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(cell, "<[^>]+>", "")), @"\s+", " ").Trim()).Where(cell => cell.Length > 0)))
            .SelectMany(l => Regex.Matches(l, @"\S.{0,89}(?=\s|$)|\S{90}").Select(m => m.Value)).Take(58)
            .Select(l => "(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*");
        var content = $"BT /F1 11 Tf 13 TL 50 750 Td {string.Join(" ", lines)} ET";
        var objects = new[]
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
            $"<< /Length {content.Length} >>\nstream\n{content}\nendstream",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
        };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = objects.Select((o, i) => { var at = pdf.Length; pdf.Append($"{i + 1} 0 obj\n{o}\nendobj\n"); return at; }).ToList();
        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n").Append(string.Concat(offsets.Select(o => $"{o:D10} 00000 n \n")));
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.Latin1.GetBytes(pdf.ToString());
    }

    private static JObject AddAttachment(Store store, JObject row, string fileName, string base64)
    {
        byte[] bytes;
        try
        {
            bytes = Convert.FromBase64String(base64 ?? "");
        }
        catch (FormatException)
        {
            return null;
        }
        if (bytes.Length == 0 || string.IsNullOrWhiteSpace(fileName))
        {
            return null;
        }
        lock (store.Sync)
        {
            var extension = Path.GetExtension(fileName).TrimStart('.').ToLowerInvariant();
            var attachment = new JObject
            {
                ["ImageLinkID"] = store.Table("accrequests").SelectMany(r => Items(r, "Attachments")).Select(a => (int)a["ImageLinkID"]).DefaultIfEmpty(0).Max() + 1,
                ["FileName"] = Path.GetFileName(fileName),
                ["FileSize"] = bytes.Length,
                ["CreatedDate"] = DateTime.Now,
                ["DocType"] = extension,
                ["FileExtension"] = extension,
                ["AttachmentToBase64String"] = base64
            };
            Items(row, "Attachments").Add(attachment);
            return attachment;
        }
    }

    /// <summary>
    /// The request form of the caller's association, filled with the owner's own details.
    /// </summary>
    private static JObject Template(Store store, Caller caller)
    {
        var form = (JObject)Form(store, caller)?["Template"]?.DeepClone() ?? new JObject();
        var user = caller.User;
        var property = caller.Property;
        var street = $"{property["StreetNumber"]} {property["StreetAddress"]}" + (string.IsNullOrEmpty((string)property["Unit"]) ? "" : $" Unit {property["Unit"]}");
        form["AssociationID"] = caller.AssociationId;
        form["AssociationName"] = caller.Association["Name"];
        form["TodayDate"] = DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        form["OwnerName"] = $"{user["FirstName"]} {user["LastName"]}";
        form["AccountNumber"] = property["AccountNumber"];
        form["Address"] = $"{street}, {property["City"]}, {property["State"]}";
        form["Zip"] = property["Zip"];
        form["Unit"] = property["Unit"];
        form["HomePhone"] = user["HomePhone"];
        form["WorkPhone"] = user["WorkPhone"];
        form["CellPhone"] = user["MobilePhone"];
        form["EmailAddress"] = user["EmailAddress"];
        form["LstCustomAccFieldsDTO"] ??= new JArray();
        form["LstCustomACCRequestStatusDTO"] = new JArray(Types(store, caller).Select(t => new JObject
        {
            ["ACCTypeID"] = int.Parse((string)t["StatusID"]),
            ["ACCTypeDescription"] = t["StatusDescription"],
            ["IsChecked"] = false
        }));
        return form;
    }

    private static JObject Form(Store store, Caller caller) =>
        store.Table("acctemplates").FirstOrDefault(t => (int)t["AssociationID"] == caller.AssociationId);

    private static IEnumerable<JObject> Types(Store store, Caller caller) =>
        store.Table("accrequesttypes").Where(t => (int)t["AssociationID"] == caller.AssociationId);

    private static IEnumerable<JObject> Requests(Store store, Caller caller) =>
        store.Table("accrequests").Where(r => (int)r["AssociationID"] == caller.AssociationId && (int)r["PropertyID"] == caller.PropertyId);

    /// <summary>
    /// A request of the caller's account by its id, sent encrypted or plain.
    /// </summary>
    private static JObject Find(Store store, Caller caller, string id)
    {
        if (!int.TryParse(EncryptionService.DecryptData(id ?? ""), out var requestId))
        {
            return null;
        }
        lock (store.Sync)
        {
            return Requests(store, caller).FirstOrDefault(r => (int)r["RequestID"] == requestId);
        }
    }

    private static JArray Items(JObject row, string name) => row[name] as JArray ?? (JArray)(row[name] = new JArray());

    /// <summary>
    /// A request in the association's closed status takes no more notes or attachments.
    /// </summary>
    private static bool IsClosed(Caller caller, JObject row)
    {
        var closed = CoreEndpoints.ConfigFor(caller).ACCRequest.ClosedACCStatus;
        return !string.IsNullOrEmpty(closed) && string.Equals((string)row["Status"], closed, StringComparison.OrdinalIgnoreCase);
    }

    private static IResult NotFound() => Json.Error(StatusCodes.Status404NotFound, "The request was not found.");
}
