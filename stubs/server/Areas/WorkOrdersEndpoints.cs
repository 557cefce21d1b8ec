// Stand-in for the app's REST backend: a resident's work orders (list, details, notes,
// attachments, new orders) and the portfolio module's maintenance categories and items.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

/// <summary>
/// Serves a resident's work orders from the Store: the status list, the portfolio module check, the
/// order list and details, notes, attachments and new orders, plus the association's maintenance
/// categories and items. Orders are looked up through OrdersOf, which filters by the caller's
/// property, and items through ItemsOf, which filters by association. Ids are parsed by IdOf, which
/// gives -1 when the decrypted value is not a number. An order counts as closed when its status row
/// has numClosed 1, and a closed order takes no new notes. A new order gets the lowest-numbered
/// status whose numClosed is 0. The two portfolio lookups also go through RefusePortfolio, which
/// compares the association id in the Authorization header token with the caller's and checks that
/// the module is enabled.
/// </summary>
public static class WorkOrdersEndpoints
{
    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapAuthPost("BoardWorkOrderService/GetWOStatusList/", store, (request, caller) =>
            Task.FromResult(Json.Ok(new { ListWOStatusDTO = store.Table("workorderstatuses") })));

        api.MapAuthPost("WorkOrderService/CheckPortfolioModuleEnable/", store, (request, caller) =>
            Task.FromResult(Json.Ok(new { IsPortfolioModuleEnable = PortfolioEnabled(caller) })));

        api.MapAuthPost("WorkOrderService/GetAllWorkOrder", store, (request, caller) =>
        {
            var rows = OrdersOf(caller, store).OrderByDescending(o => (DateTime?)o["IssuedDate"]).Select(o => new JObject
            {
                ["WorkOrderID"] = EncryptionService.EncryptData((string)o["WorkOrderID"]),
                ["IssuedDate"] = o["IssuedDate"],
                ["DueDate"] = o["DueDate"],
                ["WorkOrderDescription"] = o["WorkOrderDescription"],
                ["Status"] = Status(o, store)?["txtStatusDescr"],
                ["CategoryName"] = o["CategoryName"],
                ["MaintenanceItem"] = o["MaintenanceItem"]
            }).ToList();
            return Task.FromResult(Json.Ok(new { ListWorkOrderListDTO = rows }));
        });

        api.MapAuthPost("WorkOrderService/GetWorkOrderByID", store, async (request, caller) =>
        {
            var order = OrderOf(caller, store, (string)(await Json.Read(request))?["WorkOrderID"]);
            if (order == null)
            {
                return Json.Invalid("The work order was not found.");
            }
            var id = (int)order["WorkOrderID"];
            return Json.Ok(new
            {
                IsNotEditableWorkorderComment = IsClosed(order, store),
                WorkOrderID = EncryptionService.EncryptData(id.ToString()),
                DueDate = order["DueDate"],
                FollowUpDate = order["FollowUpDate"],
                WorkOrderDescription = order["WorkOrderDescription"],
                Contact = order["Contact"],
                Address = order["Address"],
                Address2 = order["Address2"],
                Status = Status(order, store)?["txtStatusDescr"],
                Phone = CoreEndpoints.Encrypt(order["Phone"]),
                EmailAddress = CoreEndpoints.Encrypt(order["EmailAddress"]),
                Vendor = order["Vendor"],
                MaintenanceItem = order["MaintenanceItem"],
                CategoryName = order["CategoryName"],
                ListWorkOrderAttachment = store.Table("workorderattachments").Where(a => (int)a["WorkOrderID"] == id)
                    .OrderBy(a => (DateTime?)a["CreatedDate"]).Select(a => new
                    {
                        WorkOrderImageID = EncryptionService.EncryptData((string)a["WorkOrderImageID"]),
                        FileSize = a["FileSize"],
                        CreatedDate = a["CreatedDate"],
                        FileName = a["FileName"],
                        DocType = a["DocType"],
                        WorkOrderID = id.ToString()
                    }).ToList(),
                ListWorkOrderNote = store.Table("workordernotes").Where(n => (int)n["WorkOrderID"] == id)
                    .OrderByDescending(n => (int)n["WorkOrderNoteID"]).Select(n => new
                    {
                        NoteDate = n["NoteDate"],
                        Note = n["Note"],
                        WorkOrderID = id.ToString()
                    }).ToList()
            });
        });

        api.MapAuthPost("WorkOrderService/AddWorkOrderComment", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var order = OrderOf(caller, store, (string)body?["WorkOrderID"]);
            var note = ((string)body?["Note"])?.Trim();
            if (order == null)
            {
                return Json.Invalid("The work order was not found.", new { Saved = false });
            }
            if (IsClosed(order, store))
            {
                return Json.Invalid("Notes can't be added to a closed work order.", new { Saved = false });
            }
            if (string.IsNullOrEmpty(note))
            {
                return Json.Invalid("A note is required.", new { Saved = false });
            }
            store.Add("workordernotes", new JObject
            {
                ["WorkOrderID"] = order["WorkOrderID"],
                ["NoteDate"] = DateTime.Now.ToString("MM/dd/yyyy"),
                ["Note"] = note,
                ["WebLoginID"] = caller.WebLoginId
            }, "WorkOrderNoteID");
            return Json.Ok(new { Saved = true });
        });

        api.MapAuthPost("WorkOrderService/GetWorkOrderAttachment", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var order = OrderOf(caller, store, (string)body?["WorkOrderID"]);
            var attachmentId = IdOf((string)body?["WorkOrderAttachmentID"]);
            var attachment = order == null ? null : store.Table("workorderattachments")
                .FirstOrDefault(a => (int)a["WorkOrderImageID"] == attachmentId && (int)a["WorkOrderID"] == (int)order["WorkOrderID"]);
            if (attachment == null)
            {
                return Json.Invalid("The attachment was not found.");
            }
            return Json.Ok(new
            {
                AttachmentToBase64String = attachment["AttachmentToBase64String"],
                Filename = attachment["FileName"],
                CreatedDate = attachment["CreatedDate"],
                FileSize = attachment["FileSize"]
            });
        });

        api.MapAuthPost("WorkOrderService/AddWorkOrderAttachment", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var order = OrderOf(caller, store, (string)body?["WorkOrderID"]);
            var fileName = (string)body?["FileName"];
            byte[] bytes = null;
            try
            {
                bytes = Convert.FromBase64String((string)body?["AttachmentToBase64String"] ?? string.Empty);
            }
            catch (FormatException)
            {
            }
            if (order == null)
            {
                return Json.Invalid("The work order was not found.", new { Saved = false });
            }
            if (string.IsNullOrWhiteSpace(fileName) || bytes == null || bytes.Length == 0)
            {
                return Json.Invalid("The attachment is empty.", new { Saved = false });
            }
            store.Add("workorderattachments", new JObject
            {
                ["WorkOrderID"] = order["WorkOrderID"],
                ["FileName"] = fileName,
                ["DocType"] = Path.GetExtension(fileName).TrimStart('.').ToLowerInvariant(),
                ["CreatedDate"] = DateTime.Now,
                ["AttachmentToBase64String"] = body["AttachmentToBase64String"],
                ["FileSize"] = bytes.Length
            }, "WorkOrderImageID");
            return Json.Ok(new { Saved = true });
        });

        api.MapAuthPost("WorkOrderService/AddWorkOrder", store, async (request, caller) =>
            AddOrder(caller, store, await Json.Read(request), null));

        api.MapAuthPost("WorkOrderService/AddWorkOrderNew/", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            if (!PortfolioEnabled(caller))
            {
                return Json.Invalid("The portfolio module is not enabled for this association.", new { Saved = false });
            }
            var itemId = IdOf((string)body?["MaintenanceItemID"]);
            var item = ItemsOf(caller, store).FirstOrDefault(i => (int)i["numPortfolioUsageMaintenanceItemID"] == itemId);
            if (item == null)
            {
                return Json.Invalid("Pick a maintenance item.", new { Saved = false });
            }
            return AddOrder(caller, store, body, item);
        });

        api.MapAuthPost("WorkOrderService/PortfolioMaintenanceItemCategory", store, (request, caller) =>
        {
            var refused = RefusePortfolio(request, caller);
            if (refused != null)
            {
                return Task.FromResult(refused);
            }
            var categories = store.Table("workordercategories").Where(c => (int)c["AssociationID"] == caller.AssociationId)
                .OrderBy(c => (string)c["txtCategoryName"]).Select(c => new
                {
                    numPortfolioMaintenanceItemCategoryID = c["numPortfolioMaintenanceItemCategoryID"],
                    txtCategoryName = c["txtCategoryName"]
                }).ToList();
            return Task.FromResult(Json.Ok(new { ListPortfolioMaintenanceItemCategory = categories }));
        });

        api.MapAuthPost("WorkOrderService/GetPortfolioMaintenanceItemByAssoc", store, async (request, caller) =>
        {
            var refused = RefusePortfolio(request, caller);
            if (refused != null)
            {
                return refused;
            }
            var categoryId = IdOf((string)(await Json.Read(request))?["CategoryID"]);
            var items = ItemsOf(caller, store).Where(i => (int)i["CategoryID"] == categoryId)
                .OrderBy(i => (string)i["ItemDescription"]).Select(i => Item(i, store)).ToList();
            return Json.Ok(new { ListPortfolioUsageMaintenanceItem = items });
        });

        api.MapAuthPost("WorkOrderService/GetResponsibilityOfMaintenanceItemByID/", store, async (request, caller) =>
        {
            var itemId = IdOf((string)(await Json.Read(request))?["numMaintenanceItemID"]);
            var item = ItemsOf(caller, store).FirstOrDefault(i => (int)i["numPortfolioUsageMaintenanceItemID"] == itemId);
            return item == null
                ? Json.Invalid("The maintenance item was not found.")
                : Json.Ok(new { PortfolioUsageMaintenanceItem = Item(item, store) });
        });
    }

    private static bool PortfolioEnabled(Caller caller) => (bool?)caller.Association?["PortfolioModule"] == true;

    /// <summary>
    /// The portfolio lookups name the association in plain text in the token; it must be the
    /// caller's, and the association must have the portfolio module.
    /// </summary>
    private static IResult RefusePortfolio(HttpRequest request, Caller caller)
    {
        var token = JsonConvert.DeserializeObject<UserVerificationDTO>(request.Headers.Authorization.ToString().Substring(7));
        if (!int.TryParse(token?.AssociationID, out var associationId) || associationId != caller.AssociationId)
        {
            return Json.Error(StatusCodes.Status403Forbidden, "The association does not match the signed-in account.");
        }
        return PortfolioEnabled(caller) ? null : Json.Invalid("The portfolio module is not enabled for this association.");
    }

    private static IResult AddOrder(Caller caller, Store store, JObject body, JObject item)
    {
        var description = ((string)body?["Description"])?.Trim();
        if (string.IsNullOrEmpty(description))
        {
            return Json.Invalid("A short description is required.", new { Saved = false });
        }
        var open = store.Table("workorderstatuses").Where(s => (int)s["numClosed"] == 0).OrderBy(s => (int)s["numWorkOrderStatusID"]).First();
        var user = caller.User;
        var property = caller.Property;
        var order = store.Add("workorders", new JObject
        {
            ["AssociationID"] = caller.AssociationId,
            ["PropertyID"] = caller.PropertyId,
            ["WebLoginID"] = caller.WebLoginId,
            ["StatusID"] = open["numWorkOrderStatusID"],
            ["IssuedDate"] = DateTime.Now,
            ["DueDate"] = null,
            ["FollowUpDate"] = null,
            ["WorkOrderDescription"] = description,
            ["Note"] = body["Note"],
            ["CategoryName"] = item == null ? "" : Category(item, store),
            ["MaintenanceItem"] = item == null ? "" : item["ItemDescription"],
            ["MaintenanceItemID"] = item?["numPortfolioUsageMaintenanceItemID"],
            ["Contact"] = $"{user["FirstName"]} {user["LastName"]}",
            ["Phone"] = user["HomePhone"],
            ["EmailAddress"] = user["EmailAddress"],
            ["Address"] = $"{property["StreetNumber"]} {property["StreetAddress"]}",
            ["Address2"] = $"{property["City"]}, {property["State"]}",
            ["Vendor"] = ""
        }, "WorkOrderID");
        return Json.Ok(new { Saved = true, WorkOrderID = EncryptionService.EncryptData((string)order["WorkOrderID"]) });
    }

    private static IEnumerable<JObject> OrdersOf(Caller caller, Store store) =>
        store.Table("workorders").Where(o => (int)o["PropertyID"] == caller.PropertyId).ToList();

    /// <summary>
    /// One of the caller's work orders by its id, sent encrypted or plain.
    /// </summary>
    private static JObject OrderOf(Caller caller, Store store, string id)
    {
        var workOrderId = IdOf(id);
        return OrdersOf(caller, store).FirstOrDefault(o => (int)o["WorkOrderID"] == workOrderId);
    }

    private static IEnumerable<JObject> ItemsOf(Caller caller, Store store) =>
        store.Table("workorderitems").Where(i => (int)i["AssociationID"] == caller.AssociationId).ToList();

    private static object Item(JObject item, Store store) => new
    {
        numPortfolioUsageMaintenanceItemID = item["numPortfolioUsageMaintenanceItemID"],
        ItemDescription = item["ItemDescription"],
        HomeownerResponsibilityNote = item["HomeownerResponsibilityNote"],
        ResponsibilityID = item["ResponsibilityID"],
        CategoryName = Category(item, store)
    };

    private static string Category(JObject item, Store store) =>
        (string)store.Table("workordercategories").FirstOrDefault(c => (int)c["numPortfolioMaintenanceItemCategoryID"] == (int)item["CategoryID"])?["txtCategoryName"];

    private static JObject Status(JObject order, Store store) =>
        store.Table("workorderstatuses").FirstOrDefault(s => (int)s["numWorkOrderStatusID"] == (int)order["StatusID"]);

    private static bool IsClosed(JObject order, Store store) => (int?)Status(order, store)?["numClosed"] == 1;

    /// <summary>
    /// An id the app sends encrypted or as plain digits; -1 when it is neither.
    /// </summary>
    private static int IdOf(string value) =>
        int.TryParse(EncryptionService.DecryptData(value), out var id) ? id : -1;
}
