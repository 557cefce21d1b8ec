// Stand-in for the app's REST backend: the board's tasks and action items, for board members of the
// signed-in account's association. Tables: "board-tasks" (BoardTaskId, AssociationID, Category,
// PropertyId (0: none), Task, DueDate, NotifyDate), "board-tasks-messages" (BoardTaskMsgId,
// BoardTaskId, WebLoginID (0: the manager), FirstName, LastName, UserName, Subject, Message,
// EnteredDate, Attention, Importance, ReadBy [WebLoginID]), "board-tasks-attachments" (AttachmentID,
// BoardTaskMsgId, FileName, FileSize, CreatedDate, Base64); the action items in
// "board-tasks-actionitems" (PortfolioBoardTaskId, AssociationID, ActionItem, TaskCategory,
// TaskDescription, DueDate, TaskStatus, CompletedDate, PropertyId), "board-tasks-actionitemmessages"
// (as the task messages, keyed PortfolioBoardTaskMsgId/PortfolioBoardTaskId) and
// "board-tasks-actionitemattachments" (AttachmentId, PortfolioBoardTaskMsgId, FileName, FileSize,
// FileDate, Base64). A property's violations and work orders are read from the owner-side tables
// "violations" and "workorders".
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;

namespace SelviRo.Server.Areas;

public static class BoardTasksEndpoints
{
    private const string Tasks = "board-tasks";
    private const string TaskMessages = "board-tasks-messages";
    private const string TaskAttachments = "board-tasks-attachments";
    private const string ActionItems = "board-tasks-actionitems";
    private const string ActionItemMessages = "board-tasks-actionitemmessages";
    private const string ActionItemAttachments = "board-tasks-actionitemattachments";

    public static void Map(RouteGroupBuilder api, Store store)
    {
        MapBoard(api, store, "BoardTaskService/GetBoardTaskList", (request, caller) =>
        {
            lock (store.Sync)
            {
                var groups = store.Table(Tasks).Where(t => (int)t["AssociationID"] == caller.AssociationId)
                    .GroupBy(t => (string)t["Category"])
                    .OrderBy(g => g.Key)
                    .Select(g => new JObject
                    {
                        ["Category"] = g.Key,
                        ["BoardTaskResponseListDTO"] = new JArray(g.OrderBy(t => (DateTime)t["DueDate"]).Select(t => TaskRow(store, caller, t)))
                    });
                return Task.FromResult(Json.Ok(Answer(new JObject { ["ListBoardTaskDetailResponseDTO"] = new JArray(groups) })));
            }
        });

        MapBoard(api, store, "BoardTaskService/GetBoardTaskMessage", async (request, caller) =>
        {
            var task = FindTask(store, caller, (string)(await Json.Read(request))?["BoardTaskID"]);
            if (task == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The board task was not found.");
            }
            lock (store.Sync)
            {
                var messages = MessagesOf(store, TaskMessages, "BoardTaskId", (int)task["BoardTaskId"])
                    .OrderByDescending(m => (DateTime)m["EnteredDate"]).ToList();
                var rows = messages.Select(m =>
                {
                    var attachments = store.Table(TaskAttachments).Where(a => (int)a["BoardTaskMsgId"] == (int)m["BoardTaskMsgId"])
                        .Select(a => new JObject
                        {
                            ["AttachmentID"] = Encrypt(a["AttachmentID"]),
                            ["FileName"] = a["FileName"]
                        });
                    return new JObject
                    {
                        ["BoardTaskId"] = Encrypt(task["BoardTaskId"]),
                        ["BoardTaskMsgId"] = Encrypt(m["BoardTaskMsgId"]),
                        ["UserId"] = Encrypt(m["WebLoginID"]),
                        ["Task"] = task["Task"],
                        ["Subject"] = m["Subject"],
                        ["Message"] = m["Message"],
                        ["FirstName"] = m["FirstName"],
                        ["LastName"] = m["LastName"],
                        ["UserName"] = m["UserName"],
                        ["EnteredDate"] = m["EnteredDate"],
                        ["LastReadDate"] = DateTime.Now,
                        ["ListBoardTaskAttachmentResponse"] = new JArray(attachments)
                    };
                }).ToList();
                // Reading the thread reads its messages.
                messages.ForEach(m => MarkRead(m, caller));
                return Json.Ok(Answer(new JObject { ["ListBoardTaskMessageResponse"] = new JArray(rows) }));
            }
        });

        MapBoard(api, store, "BoardTaskService/GetBoardTaskAttachment", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var task = FindTask(store, caller, (string)body?["BoardTaskID"]);
            var attachmentId = IdOf((string)body?["BoardTaskAttachmentID"]);
            JObject attachment;
            lock (store.Sync)
            {
                var messageIds = task == null ? new List<int>() : MessagesOf(store, TaskMessages, "BoardTaskId", (int)task["BoardTaskId"]).Select(m => (int)m["BoardTaskMsgId"]).ToList();
                attachment = store.Table(TaskAttachments).FirstOrDefault(a => (int)a["AttachmentID"] == attachmentId && messageIds.Contains((int)a["BoardTaskMsgId"]));
            }
            // An answer without AttachmentID tells the app there is no file.
            return Json.Ok(Answer(attachment == null ? new JObject() : FileAnswer(attachment["AttachmentID"], attachment, attachment["CreatedDate"])));
        });

        MapBoard(api, store, "BoardTaskService/SaveNewMessage", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var task = FindTask(store, caller, (string)body?["BoardTaskID"]);
            if (task == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The board task was not found.");
            }
            var subject = ((string)body["Subject"])?.Trim();
            var message = ((string)body["Message"])?.Trim();
            if (string.IsNullOrEmpty(subject) || string.IsNullOrEmpty(message))
            {
                return Json.Invalid("The subject and the message are required.", new { Saved = false, MessageID = 0 });
            }
            var row = store.Add(TaskMessages, new JObject
            {
                ["BoardTaskId"] = task["BoardTaskId"],
                ["WebLoginID"] = caller.WebLoginId,
                ["FirstName"] = body["UserFirstName"],
                ["LastName"] = body["UserLastName"],
                ["UserName"] = caller.User["EmailAddress"],
                ["Subject"] = subject,
                ["Message"] = message,
                ["EnteredDate"] = DateTime.Now,
                ["Attention"] = (int?)body["Attention"] ?? 0,
                ["Importance"] = (int?)body["Importance"] ?? 0,
                ["ReadBy"] = new JArray(caller.WebLoginId)
            }, "BoardTaskMsgId");
            return Json.Ok(Answer(new JObject { ["Saved"] = true, ["MessageID"] = row["BoardTaskMsgId"] }));
        });

        MapBoard(api, store, "BoardTaskService/AddBoardTaskMessageAttachment", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var messageId = IdOf((string)body?["BoardMessageID"]);
            JObject message;
            lock (store.Sync)
            {
                message = store.Table(TaskMessages).FirstOrDefault(m => (int)m["BoardTaskMsgId"] == messageId
                    && FindTask(store, caller, (int)m["BoardTaskId"]) != null);
            }
            if (message == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The message was not found.");
            }
            var file = File(body);
            if (file == null)
            {
                return Json.Invalid("The attachment has no file.", new { Saved = false });
            }
            file["BoardTaskMsgId"] = messageId;
            file["CreatedDate"] = DateTime.Now;
            store.Add(TaskAttachments, file, "AttachmentID");
            return Json.Ok(Answer(new JObject { ["Saved"] = true }));
        });

        MapBoard(api, store, "BoardTaskService/GetBoardTaskViolation", async (request, caller) =>
        {
            var propertyId = TargetProperty(store, caller, await Json.Read(request));
            var property = PropertyOf(store, propertyId);
            var rows = store.Table("violations")
                .Where(v => (int)v["PropertyID"] == propertyId && (int)v["AssociationID"] == caller.AssociationId)
                .OrderByDescending(v => (DateTime)v["Date"])
                .Select(v => new JObject
                {
                    ["ViolationID"] = Encrypt(v["ViolationID"]),
                    ["Date"] = v["Date"],
                    ["Type"] = v["Type"],
                    ["Description"] = v["Description"],
                    ["CorrespondenceDescription"] = v["CorrespondenceDescription"],
                    ["Status"] = v["Status"],
                    ["Comment"] = v["Comment"],
                    ["ViolationDescription"] = v["Type"],
                    ["AccountNo"] = property?["AccountNumber"],
                    ["StreetNo"] = property?["StreetNumber"],
                    ["Unit"] = property?["Unit"],
                    ["Address"] = property?["StreetAddress"],
                    ["ListSubViolationDescriptionDTO"] = v["SubViolations"] ?? new JArray()
                });
            return Json.Ok(Answer(new JObject { ["BoardTaskViolationsListResponse"] = new JArray(rows) }));
        });

        MapBoard(api, store, "BoardTaskService/GetBoardTaskWorkOrder", async (request, caller) =>
        {
            var propertyId = TargetProperty(store, caller, await Json.Read(request));
            List<JObject> orders;
            lock (store.Sync)
            {
                orders = store.Table("workorders")
                    .Where(o => (int)o["PropertyID"] == propertyId && (int)o["AssociationID"] == caller.AssociationId).ToList();
            }
            var rows = orders.Select(o => new JObject
            {
                ["WorkOrderID"] = Encrypt(o["WorkOrderID"]),
                ["IssuedDate"] = o["IssuedDate"],
                ["DueDate"] = o["DueDate"],
                ["WorkOrderDescription"] = o["WorkOrderDescription"],
                ["Status"] = store.Table("workorderstatuses").FirstOrDefault(s => (int)s["numWorkOrderStatusID"] == (int)o["StatusID"])?["txtStatusDescr"]
            });
            // WorkOrderListResponseDTO reads its list from "ListWorkOrderListDTO".
            return Json.Ok(Answer(new JObject { ["ListWorkOrderListDTO"] = new JArray(rows) }));
        });

        MapBoard(api, store, "PortfolioBoardTask/GetPortfolioBoardTasks/", async (request, caller) =>
        {
            var body = await Json.Read(request) ?? new JObject();
            var completed = (string)body["CompletedTask"] == "1";
            var from = ((DateTime?)body["StartDate"])?.Date ?? DateTime.MinValue;
            var to = ((DateTime?)body["EndDate"])?.Date ?? DateTime.MaxValue.Date;
            lock (store.Sync)
            {
                var items = ItemsOf(store, caller)
                    .Where(i => IsCompleted(i) == completed)
                    // Completed items are those completed between the two dates (whole days).
                    .Where(i => !completed || ((DateTime)i["CompletedDate"]).Date >= from && ((DateTime)i["CompletedDate"]).Date <= to)
                    .OrderBy(i => (DateTime)i["DueDate"])
                    .Select(i =>
                    {
                        var messages = MessagesOf(store, ActionItemMessages, "PortfolioBoardTaskId", (int)i["PortfolioBoardTaskId"]).ToList();
                        var property = PropertyOf(store, (int?)i["PropertyId"] ?? 0);
                        return new JObject
                        {
                            ["PortfolioBoardTaskId"] = Encrypt(i["PortfolioBoardTaskId"]),
                            ["ActionItem"] = i["ActionItem"],
                            ["TaskCategory"] = i["TaskCategory"],
                            ["DueDate"] = i["DueDate"],
                            ["Message"] = messages.OrderByDescending(m => (DateTime)m["EnteredDate"]).Select(m => (string)m["Message"]).FirstOrDefault(),
                            ["TaskStatus"] = i["TaskStatus"],
                            ["NumTotal"] = messages.Count,
                            ["MessageCount"] = messages.Count.ToString(),
                            ["NumUnRead"] = messages.Count(m => !IsRead(m, caller)),
                            ["PropertyId"] = property?["PropertyID"] ?? 0,
                            ["PropertyHOId"] = property?["AccountNumber"],
                            ["StreetNo"] = property?["StreetNumber"] ?? 0,
                            ["PropertyAddress"] = property?["StreetAddress"],
                            ["Unit"] = property?["Unit"],
                            ["TaskMessage"] = i["TaskDescription"]
                        };
                    });
                return Json.Ok(Answer(new JObject { ["ListPortfolioBoardTaskDetailResponseDTO"] = new JArray(items) }));
            }
        });

        MapBoard(api, store, "PortfolioBoardTask/GetPortfolioBoardTaskMessage/", async (request, caller) =>
        {
            var item = FindItem(store, caller, (string)(await Json.Read(request))?["PortfolioBoardTaskID"]);
            if (item == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The action item was not found.");
            }
            lock (store.Sync)
            {
                var itemId = (int)item["PortfolioBoardTaskId"];
                var messages = MessagesOf(store, ActionItemMessages, "PortfolioBoardTaskId", itemId)
                    .OrderByDescending(m => (DateTime)m["EnteredDate"]).ToList();
                var attachments = new JArray();
                var rows = messages.Select(m =>
                {
                    var files = store.Table(ActionItemAttachments).Where(a => (int)a["PortfolioBoardTaskMsgId"] == (int)m["PortfolioBoardTaskMsgId"]).ToList();
                    foreach (var file in files)
                    {
                        attachments.Add(new JObject
                        {
                            ["BoardTaskMsgId"] = m["PortfolioBoardTaskMsgId"],
                            ["AttachmentName"] = file["FileName"],
                            ["AttachmentId"] = Encrypt(file["AttachmentId"]),
                            ["FileName"] = file["FileName"],
                            ["FileSize"] = file["FileSize"],
                            ["FileDate"] = file["FileDate"]
                        });
                    }
                    return new JObject
                    {
                        ["PortfolioBoardTaskId"] = Encrypt(item["PortfolioBoardTaskId"]),
                        ["PortfolioBoardTaskMsgId"] = Encrypt(m["PortfolioBoardTaskMsgId"]),
                        ["AssociationId"] = Encrypt(item["AssociationID"]),
                        ["UserId"] = (int)m["WebLoginID"] > 0 ? Encrypt(m["WebLoginID"]) : null,
                        ["Task"] = item["ActionItem"],
                        ["Subject"] = m["Subject"],
                        ["Message"] = m["Message"],
                        ["FirstName"] = m["FirstName"],
                        ["LastName"] = m["LastName"],
                        ["UserName"] = m["UserName"],
                        ["EnteredDate"] = m["EnteredDate"],
                        ["PropertyId"] = Encrypt(item["PropertyId"]),
                        ["numPublic"] = m["numPublic"] ?? 0,
                        ["NumImportance"] = m["NumImportance"] ?? 0,
                        ["NumAttention"] = m["NumAttention"] ?? 0,
                        ["listAttachmentDTO"] = new JArray(files.Select(f => new JObject
                        {
                            ["PortfolioBoardTaskMsgId"] = Encrypt(m["PortfolioBoardTaskMsgId"]),
                            ["AttachmentId"] = Encrypt(f["AttachmentId"]),
                            ["FileName"] = f["FileName"],
                            ["FileSize"] = f["FileSize"]
                        }))
                    };
                }).ToList();
                messages.ForEach(m => MarkRead(m, caller));
                var property = PropertyOf(store, (int?)item["PropertyId"] ?? 0);
                return Json.Ok(Answer(new JObject
                {
                    ["ListPortfolioTaskAttachmentDTO"] = attachments,
                    ["ListPortfolioBoardTaskMessageDTO"] = new JArray(rows),
                    ["PropertyId"] = property == null ? null : Encrypt(property["PropertyID"]),
                    ["PropertyHOId"] = property?["AccountNumber"],
                    ["StreetNo"] = property?["StreetNumber"] ?? 0,
                    ["PropertyAddress"] = property?["StreetAddress"],
                    ["IsClosedStatus"] = IsCompleted(item) ? 1 : 0,
                    ["TaskDescription"] = item["TaskDescription"],
                    ["TaskStatus"] = IsCompleted(item) ? 1 : 0
                }));
            }
        });

        MapBoard(api, store, "PortfolioBoardTask/GetPortfolioBoardTaskAttachment/", async (request, caller) =>
        {
            var attachmentId = IdOf((string)(await Json.Read(request))?["ImageLinkId"]);
            JObject attachment;
            lock (store.Sync)
            {
                attachment = store.Table(ActionItemAttachments).FirstOrDefault(a => (int)a["AttachmentId"] == attachmentId);
                var message = attachment == null ? null : store.Table(ActionItemMessages).FirstOrDefault(m => (int)m["PortfolioBoardTaskMsgId"] == (int)attachment["PortfolioBoardTaskMsgId"]);
                if (message == null || FindItem(store, caller, (int)message["PortfolioBoardTaskId"]) == null)
                {
                    attachment = null;
                }
            }
            if (attachment == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The attachment was not found.");
            }
            return Json.Ok(Answer(FileAnswer(attachment["AttachmentId"], attachment, attachment["FileDate"])));
        });

        MapBoard(api, store, "PortfolioBoardTask/SavePortfoilioNewMessage/", async (request, caller) =>
        {
            var body = await Json.Read(request);
            var item = FindItem(store, caller, (string)body?["strBoardTaskId"]);
            if (item == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The action item was not found.");
            }
            var subject = ((string)body["Subject"])?.Trim();
            var message = ((string)body["Message"])?.Trim();
            if (string.IsNullOrEmpty(subject) || string.IsNullOrEmpty(message))
            {
                return Json.Invalid("The subject and the note are required.", new { Saved = false });
            }
            var files = (body["listAttachmentDTO"] as JArray)?.OfType<JObject>().Select(File).ToList() ?? new List<JObject>();
            if (files.Any(f => f == null))
            {
                return Json.Invalid("The attachment has no file.", new { Saved = false });
            }
            var row = store.Add(ActionItemMessages, new JObject
            {
                ["PortfolioBoardTaskId"] = item["PortfolioBoardTaskId"],
                ["WebLoginID"] = caller.WebLoginId,
                ["FirstName"] = body["FirstName"],
                ["LastName"] = body["LastName"],
                ["UserName"] = caller.User["EmailAddress"],
                ["Subject"] = subject,
                ["Message"] = message,
                ["EnteredDate"] = (DateTime?)body["EnteredDate"] ?? DateTime.Now,
                ["NumImportance"] = (int?)body["NumImportance"] ?? 0,
                ["NumAttention"] = (int?)body["NumAttention"] ?? 0,
                ["numPublic"] = (int?)body["numPublic"] ?? 0,
                ["ReadBy"] = new JArray(caller.WebLoginId)
            }, "PortfolioBoardTaskMsgId");
            foreach (var file in files)
            {
                file["PortfolioBoardTaskMsgId"] = row["PortfolioBoardTaskMsgId"];
                file["FileDate"] = DateTime.Now;
                store.Add(ActionItemAttachments, file, "AttachmentId");
            }
            return Json.Ok(Answer(new JObject { ["Saved"] = true, ["PortfolioBoardTaskNoteID"] = Encrypt(row["PortfolioBoardTaskMsgId"]) }));
        });
    }

    /// <summary>
    /// Maps a board endpoint: the caller must be a board member of the account's association.
    /// </summary>
    private static void MapBoard(RouteGroupBuilder api, Store store, string pattern, Func<HttpRequest, Caller, Task<IResult>> handler) =>
        api.MapAuthPost(pattern, store, (request, caller) => caller.IsBoardMember
            ? handler(request, caller)
            : Task.FromResult(Json.Error(StatusCodes.Status403Forbidden, "Only board members of the association can see its board tasks.")));

    private static JObject TaskRow(Store store, Caller caller, JObject task)
    {
        var messages = MessagesOf(store, TaskMessages, "BoardTaskId", (int)task["BoardTaskId"]).ToList();
        var property = PropertyOf(store, (int)task["PropertyId"]);
        return new JObject
        {
            ["BoardTaskId"] = task["BoardTaskId"],
            ["PropertyId"] = property?["PropertyID"] ?? 0,
            ["PropertyHOId"] = property?["AccountNumber"],
            ["StreetNo"] = property?["StreetNumber"] ?? 0,
            ["PropertyAddress"] = property?["StreetAddress"],
            ["Unit"] = property?["Unit"],
            ["Task"] = task["Task"],
            ["DueDate"] = task["DueDate"],
            ["NotifyDate"] = task["NotifyDate"],
            ["NumTotal"] = messages.Count,
            ["NumUnread"] = messages.Count(m => !IsRead(m, caller))
        };
    }

    /// <summary>
    /// A board task of the caller's association by its id (encrypted or plain), or null.
    /// </summary>
    private static JObject FindTask(Store store, Caller caller, string id) => FindTask(store, caller, IdOf(id));

    private static JObject FindTask(Store store, Caller caller, int taskId) =>
        store.Table(Tasks).FirstOrDefault(t => (int)t["BoardTaskId"] == taskId && (int)t["AssociationID"] == caller.AssociationId);

    /// <summary>
    /// The action items of the associations whose board the caller sits on.
    /// </summary>
    private static IEnumerable<JObject> ItemsOf(Store store, Caller caller) =>
        store.Table(ActionItems).Where(i => caller.BoardAssociations.Contains((int)i["AssociationID"]));

    private static JObject FindItem(Store store, Caller caller, string id) => FindItem(store, caller, IdOf(id));

    private static JObject FindItem(Store store, Caller caller, int itemId) =>
        ItemsOf(store, caller).FirstOrDefault(i => (int)i["PortfolioBoardTaskId"] == itemId);

    private static bool IsCompleted(JObject item) => string.Equals((string)item["TaskStatus"], "Completed", StringComparison.OrdinalIgnoreCase);

    private static IEnumerable<JObject> MessagesOf(Store store, string table, string parentField, int parentId) =>
        store.Table(table).Where(m => (int)m[parentField] == parentId);

    private static bool IsRead(JObject message, Caller caller) =>
        (message["ReadBy"] as JArray)?.Any(t => (int)t == caller.WebLoginId) == true;

    private static void MarkRead(JObject message, Caller caller)
    {
        if (!IsRead(message, caller))
        {
            if (message["ReadBy"] is not JArray readBy)
            {
                message["ReadBy"] = readBy = new JArray();
            }
            readBy.Add(caller.WebLoginId);
        }
    }

    /// <summary>
    /// The property a per-property lookup asks about (PropertyID2), when it is in the caller's
    /// association; else 0, which matches nothing.
    /// </summary>
    private static int TargetProperty(Store store, Caller caller, JObject body)
    {
        var property = PropertyOf(store, IdOf((string)body?["PropertyID2"]));
        return property != null && (int)property["AssociationID"] == caller.AssociationId ? (int)property["PropertyID"] : 0;
    }

    private static JObject PropertyOf(Store store, int propertyId) =>
        propertyId <= 0 ? null : store.Table("properties").FirstOrDefault(p => (int)p["PropertyID"] == propertyId);

    /// <summary>
    /// A posted file (FileName, AttachmentToBase64String) as a row to store; null when it has no
    /// name or no bytes.
    /// </summary>
    private static JObject File(JObject body)
    {
        var fileName = Path.GetFileName((string)body?["FileName"] ?? "");
        byte[] bytes;
        try
        {
            bytes = Convert.FromBase64String((string)body?["AttachmentToBase64String"] ?? "");
        }
        catch (FormatException)
        {
            bytes = Array.Empty<byte>();
        }
        if (bytes.Length == 0 || string.IsNullOrWhiteSpace(fileName))
        {
            return null;
        }
        return new JObject { ["FileName"] = fileName, ["FileSize"] = bytes.Length, ["Base64"] = Convert.ToBase64String(bytes) };
    }

    /// <summary>
    /// A stored file as the app's BoardTaskAttachmentResponse reads it.
    /// </summary>
    private static JObject FileAnswer(JToken id, JObject file, JToken created) => new()
    {
        ["AttachmentID"] = Encrypt(id),
        ["AttachmentToBase64String"] = file["Base64"],
        ["AttachmentName"] = file["FileName"],
        ["FileName"] = file["FileName"],
        ["FileSize"] = file["FileSize"],
        ["CreatedDate"] = created
    };

    private static string Encrypt(JToken value) => EncryptionService.EncryptData((string)value);

    /// <summary>
    /// An id sent encrypted or as plain digits; -1 when it is neither.
    /// </summary>
    private static int IdOf(string value) =>
        int.TryParse(EncryptionService.DecryptData(value ?? ""), out var id) ? id : -1;

    private static JObject Answer(JObject body)
    {
        body["ValidationMessages"] ??= new JArray();
        body["ExceptionMessages"] = new JArray();
        return body;
    }
}
