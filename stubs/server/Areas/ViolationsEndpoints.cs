// Stand-in for the app's REST backend: the violations of the signed-in owner's account, their
// notes and attachments (tables violations, violationnotes, violationattachments).
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

/// <summary>
/// Serves the violations of the caller's account from the in-memory Store. It lists them newest
/// first, returns one with its notes and attachments, adds a homeowner note, and reads or adds an
/// attachment. Ids go out encrypted through EncryptionService and come back through Id, which
/// decrypts and parses them and gives 0 when that fails. Find only matches violations on the
/// caller's property and association, so another account's violation gets a 404. An attachment read
/// first looks among the caller's own violations and then falls back to
/// BoardReceivablesEndpoints.BoardViolation. Successful replies pass through Answer, which adds
/// empty ValidationMessages and ExceptionMessages arrays.
/// </summary>
public static class ViolationsEndpoints
{
    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapAuthPost("ViolationsService/GetAllViolations", store, (request, caller) =>
        {
            var items = Violations(store, caller)
                .OrderByDescending(v => (DateTime)v["Date"])
                .Select(v => new JObject
                {
                    ["ViolationID"] = EncryptionService.EncryptData((string)v["ViolationID"]),
                    ["Date"] = v["Date"],
                    ["Description"] = v["Description"],
                    ["CorrespondenceDescription"] = v["CorrespondenceDescription"],
                    ["Status"] = v["Status"],
                    ["ColorCode"] = v["ColorCode"],
                    ["SubViolations"] = v["SubViolations"] ?? new JArray()
                });
            return Task.FromResult(Json.Ok(Answer(new JObject { ["ListViolationsListDTO"] = new JArray(items) })));
        });

        api.MapAuthPost("ViolationsService/GetViolationDetailByID", store, async (request, caller) =>
        {
            var violation = Find(store, caller, (string)(await Json.Read(request))?["ViolationID"]);
            if (violation == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The violation was not found.");
            }
            return Json.Ok(Detail(store, violation, caller.Property));
        });

        api.MapAuthPost("ViolationsService/AddViolationComment", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var violation = Find(store, caller, (string)body?["ViolationID"]);
            if (violation == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The violation was not found.");
            }
            if ((bool?)violation["IsNotEditableViolationsComment"] == true)
            {
                return Json.Invalid("Notes are closed for this violation.", new { Saved = false });
            }
            var note = ((string)body["Note"])?.Trim();
            if (string.IsNullOrEmpty(note))
            {
                return Json.Invalid("The note is empty.", new { Saved = false });
            }
            store.Add("violationnotes", new JObject
            {
                ["ViolationID"] = violation["ViolationID"],
                ["Date"] = DateTime.Now,
                ["NoteType"] = "Homeowner",
                ["Note"] = note,
                ["WebLoginID"] = caller.WebLoginId
            }, "NoteID");
            return Json.Ok(Answer(new JObject { ["Saved"] = true }));
        });

        api.MapAuthPost("ViolationsService/GetViolationAttachment", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            // A board member also opens those of the association's accounts (accounts receivable).
            var violation = Find(store, caller, (string)body?["ViolationID"]) ?? BoardReceivablesEndpoints.BoardViolation(store, caller, (string)body?["ViolationID"]);
            var attachmentId = Id((string)body?["ViolationAttachmentID"]);
            var attachment = violation == null ? null : store.Table("violationattachments")
                .FirstOrDefault(a => (int)a["ImageLinkID"] == attachmentId && (int)a["ViolationID"] == (int)violation["ViolationID"]);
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

        api.MapAuthPost("ViolationsService/AddViolationAttachment", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var violation = Find(store, caller, (string)body?["ViolationID"]);
            if (violation == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The violation was not found.");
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
                return Json.Invalid("The attachment has no file.", new { Saved = false });
            }
            var extension = Path.GetExtension(fileName).TrimStart('.').ToLowerInvariant();
            var row = store.Add("violationattachments", new JObject
            {
                ["ViolationID"] = violation["ViolationID"],
                ["Filename"] = fileName,
                ["FileSize"] = bytes.Length,
                ["CreatedDate"] = DateTime.Now,
                ["DocType"] = extension,
                ["FileExtension"] = extension,
                ["AttachmentToBase64String"] = Convert.ToBase64String(bytes)
            }, "ImageLinkID");
            return Json.Ok(Answer(new JObject
            {
                ["Saved"] = true,
                ["ImageLinkID"] = EncryptionService.EncryptData((string)row["ImageLinkID"]),
                ["Filename"] = fileName,
                ["FileSize"] = bytes.Length
            }));
        });
    }

    /// <summary>
    /// A violation's details with its notes and attachments, on the account (property) it belongs to.
    /// </summary>
    public static JObject Detail(Store store, JObject violation, JObject property)
    {
        var id = (int)violation["ViolationID"];
        var notes = store.Table("violationnotes").Where(n => (int)n["ViolationID"] == id)
            .OrderByDescending(n => (DateTime)n["Date"])
            .Select(n => new JObject { ["Date"] = n["Date"], ["Note"] = n["Note"] ?? "", ["NoteType"] = n["NoteType"] });
        var attachments = store.Table("violationattachments").Where(a => (int)a["ViolationID"] == id)
            .Select(a => new JObject
            {
                ["ImageLinkID"] = EncryptionService.EncryptData((string)a["ImageLinkID"]),
                ["Filename"] = a["Filename"],
                ["FileSize"] = a["FileSize"],
                ["CreatedDate"] = a["CreatedDate"],
                ["DocType"] = a["DocType"],
                ["FileExtension"] = a["FileExtension"]
            });
        return Answer(new JObject
        {
            ["IsNotEditableViolationsComment"] = (bool?)violation["IsNotEditableViolationsComment"] == true,
            ["ViolationID"] = EncryptionService.EncryptData(id.ToString()),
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
        });
    }

    /// <summary>
    /// The violations of the caller's account (property) in its association.
    /// </summary>
    public static IEnumerable<JObject> Violations(Store store, Caller caller) =>
        store.Table("violations").Where(v => (int)v["PropertyID"] == caller.PropertyId && (int)v["AssociationID"] == caller.AssociationId);

    /// <summary>
    /// One of the caller's violations by its id, encrypted or plain; null when it is not theirs.
    /// </summary>
    private static JObject Find(Store store, Caller caller, string violationId)
    {
        var id = Id(violationId);
        return Violations(store, caller).FirstOrDefault(v => (int)v["ViolationID"] == id);
    }

    private static int Id(string value) =>
        int.TryParse(EncryptionService.DecryptData(value ?? ""), out var id) ? id : 0;

    private static JObject Answer(JObject body)
    {
        body["ValidationMessages"] = new JArray();
        body["ExceptionMessages"] = new JArray();
        return body;
    }
}
