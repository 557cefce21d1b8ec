// Stand-in for the app's REST backend: the message center (inbox, sent list, unread count, messages
// with attachments, new messages and replies), the news (broadcast messages and their linked pages)
// and the AI assistant's chat sessions, which answer from the association's own FAQ, documents and
// knowledge entries.
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace SelviRo.Server.Areas;

public static class MessagesEndpoints
{
    private const int MessageMinLength = 3;
    private const int MessageMaxLength = 4000;

    public static void Map(RouteGroupBuilder api, Store store)
    {
        MapMessageCenter(api, store);
        MapNews(api, store);
        MapAIBot(api, store);
    }

    private static void MapMessageCenter(RouteGroupBuilder api, Store store)
    {
        api.MapAuthPost("MessageCenterService/GetMessageCount/", store, (request, caller) =>
        {
            lock (store.Sync)
            {
                return Task.FromResult(Json.Ok(new { InboxCount = Inbox(store, caller).Count(m => !IsReadBy(m, caller)) }));
            }
        });

        api.MapAuthPost("MessageCenterService/GetAllInboxRequest/", store, (request, caller) =>
        {
            lock (store.Sync)
            {
                var list = Inbox(store, caller).OrderByDescending(m => (DateTime)m["Created"])
                    .Select(m => ListItem(m, IsReadBy(m, caller) ? 2 : 1)).ToList();
                return Task.FromResult(Json.Ok(new { MessageCenterListDTO = list }));
            }
        });

        api.MapAuthPost("MessageCenterService/GetAllOutBoxRequest/", store, (request, caller) =>
        {
            lock (store.Sync)
            {
                var list = Sent(store, caller).OrderByDescending(m => (DateTime)m["Created"])
                    .Select(m => ListItem(m, 2)).ToList();
                return Task.FromResult(Json.Ok(new { MessageCenterListDTO = list }));
            }
        });

        // Opening a message of the inbox marks it read for the caller, which lowers the unread count.
        api.MapAuthPost("MessageCenterService/GetMessageByID/", store, async (request, caller) =>
        {
            var criteria = await Json.Read(request);
            int.TryParse((string)criteria?["MessageID"], out var messageId);
            lock (store.Sync)
            {
                var message = Visible(store, caller).FirstOrDefault(m => (int)m["MessageID"] == messageId);
                if (message == null)
                {
                    return Json.Error(StatusCodes.Status404NotFound, "The message was not found.");
                }
                if (Inbox(store, caller).Contains(message) && !IsReadBy(message, caller))
                {
                    ((JArray)message["ReadBy"]).Add(caller.WebLoginId);
                }
                var attachments = store.Table("messageattachments").Where(a => (int)a["MessageID"] == messageId)
                    .Select(a => new JObject
                    {
                        ["numImageLinkID"] = a["ImageLinkID"],
                        ["ImageLinkId"] = a["ImageLinkID"],
                        ["propertyID"] = a["PropertyID"],
                        ["numNoteID"] = a["NoteID"],
                        ["Created"] = a["Created"],
                        ["txtFilename"] = a["FileName"],
                        ["txtDocType"] = a["DocType"],
                        ["numFileSize"] = a["FileSize"],
                        ["FileSizeText"] = SizeText((int)a["FileSize"]),
                    }).ToList();
                return Json.Ok(new
                {
                    MessageID = messageId,
                    Subject = (string)message["Subject"],
                    Message = (string)message["Message"],
                    Sender = (string)message["FromName"],
                    To = (string)message["ToName"],
                    Created = (DateTime)message["Created"],
                    Attachments = attachments
                });
            }
        });

        api.MapAuthPost("MessageCenterService/SendNewMessage/", store, async (request, caller) =>
            Send(store, caller, await Json.Read(request), false));

        api.MapAuthPost("MessageCenterService/SendReplyMessage/", store, async (request, caller) =>
            Send(store, caller, await Json.Read(request), true));

        // Attachments follow their message, one a call, with the note and message ids the send answered.
        api.MapAuthPost("MessageCenterService/SendMessageAttachments/", store, async (request, caller) =>
        {
            var attachment = await Json.Read(request) ?? new JObject();
            int.TryParse((string)attachment["MessageID"], out var messageId);
            var fileName = (string)attachment["FileName"];
            byte[] content;
            try
            {
                content = Convert.FromBase64String((string)attachment["AttachmentToBase64String"] ?? "");
            }
            catch (FormatException)
            {
                content = Array.Empty<byte>();
            }
            lock (store.Sync)
            {
                var message = Sent(store, caller).FirstOrDefault(m => (int)m["MessageID"] == messageId);
                if (message == null || (int?)attachment["numNoteID"] != (int)message["NoteID"])
                {
                    return Json.Invalid("The message of this attachment was not found.", new { IsSaved = false });
                }
                if (string.IsNullOrWhiteSpace(fileName) || content.Length == 0)
                {
                    return Json.Invalid("The attachment needs a file name and content.", new { IsSaved = false });
                }
                store.Add("messageattachments", new JObject
                {
                    ["MessageID"] = messageId,
                    ["NoteID"] = message["NoteID"],
                    ["PropertyID"] = caller.PropertyId,
                    ["FileName"] = fileName,
                    ["DocType"] = (string)attachment["DocType"],
                    ["FileSize"] = content.Length,
                    ["Created"] = DateTime.Now,
                    ["Base64"] = Convert.ToBase64String(content)
                }, "ImageLinkID");
            }
            return Json.Ok(new { IsSaved = true, Code = "200", Message = "The attachment was saved." });
        });

        api.MapAuthPost("MessageCenterService/GetMessageAttachmentById/", store, async (request, caller) =>
        {
            var criteria = await Json.Read(request);
            int.TryParse((string)criteria?["NumImageLinkID"], out var imageLinkId);
            int.TryParse((string)criteria?["NumPropertyID"], out var propertyId);
            lock (store.Sync)
            {
                var attachment = store.Table("messageattachments").FirstOrDefault(a => (int)a["ImageLinkID"] == imageLinkId && (int)a["PropertyID"] == propertyId);
                if (attachment == null || !Visible(store, caller).Any(m => (int)m["MessageID"] == (int)attachment["MessageID"]))
                {
                    return Json.Error(StatusCodes.Status404NotFound, "The attachment was not found.");
                }
                return Json.Ok(new
                {
                    FileName = (string)attachment["FileName"],
                    FileExtension = Path.GetExtension((string)attachment["FileName"]).TrimStart('.'),
                    AttachmentToBase64String = (string)attachment["Base64"]
                });
            }
        });
    }

    /// <summary>
    /// A new message goes to the association's management; a reply goes to the sender of the
    /// message replied to (the management when it came from there).
    /// </summary>
    private static IResult Send(Store store, Caller caller, JObject body, bool isReply)
    {
        var subject = ((string)body?["Subject"])?.Trim();
        var text = (string)body?["Message"];
        if (string.IsNullOrWhiteSpace(subject))
        {
            return Json.Invalid("A subject is required.", new { IsSaved = false });
        }
        if (string.IsNullOrWhiteSpace(text) || text.Length < MessageMinLength || text.Length > MessageMaxLength)
        {
            return Json.Invalid($"The message must have {MessageMinLength} to {MessageMaxLength} characters.", new { IsSaved = false });
        }
        lock (store.Sync)
        {
            int? toWebLoginId = null;
            var toName = ManagementName(caller);
            if (isReply)
            {
                int.TryParse((string)body["OriginalMessageId"], out var originalId);
                var original = Inbox(store, caller).FirstOrDefault(m => (int)m["MessageID"] == originalId);
                if (original == null)
                {
                    return Json.Invalid("The message replied to was not found.", new { IsSaved = false });
                }
                toWebLoginId = (int?)original["FromWebLoginID"];
                toName = (string)original["FromName"];
            }
            var noteId = store.Table("messages").Select(m => (int?)m["NoteID"] ?? 0).DefaultIfEmpty(5000).Max() + 1;
            var message = store.Add("messages", new JObject
            {
                ["AssociationID"] = caller.AssociationId,
                ["NoteID"] = noteId,
                ["FromWebLoginID"] = caller.WebLoginId,
                ["FromName"] = $"{caller.User["FirstName"]} {caller.User["LastName"]}",
                ["ToWebLoginID"] = toWebLoginId,
                ["ToName"] = toName,
                ["PropertyID"] = caller.PropertyId,
                ["Subject"] = subject,
                ["Message"] = text,
                ["OriginalMessageId"] = isReply ? (string)body["OriginalMessageId"] : null,
                ["Created"] = DateTime.Now,
                ["ReadBy"] = new JArray(caller.WebLoginId)
            }, "MessageID");
            return Json.Ok(new
            {
                IsSaved = true,
                Code = "200",
                Message = "The message was sent.",
                MessageID = ((int)message["MessageID"]).ToString(),
                NoteID = noteId.ToString()
            });
        }
    }

    private static string ManagementName(Caller caller) => $"{caller.Association["Name"]} Management";

    /// <summary>
    /// The caller's received messages in the active association: those sent to the caller and, for a
    /// board member, those sent to the management by others.
    /// </summary>
    private static IEnumerable<JObject> Inbox(Store store, Caller caller) =>
        store.Table("messages").Where(m => (int)m["AssociationID"] == caller.AssociationId
            && ((int?)m["ToWebLoginID"] == caller.WebLoginId
                || ((int?)m["ToWebLoginID"] == null && caller.IsBoardMember && (int?)m["FromWebLoginID"] != caller.WebLoginId)));

    private static IEnumerable<JObject> Sent(Store store, Caller caller) =>
        store.Table("messages").Where(m => (int)m["AssociationID"] == caller.AssociationId && (int?)m["FromWebLoginID"] == caller.WebLoginId);

    private static IEnumerable<JObject> Visible(Store store, Caller caller) => Inbox(store, caller).Concat(Sent(store, caller));

    private static bool IsReadBy(JObject message, Caller caller) =>
        (message["ReadBy"] as JArray)?.Any(id => (int)id == caller.WebLoginId) == true;

    private static object ListItem(JObject message, int status) => new
    {
        MessageID = (int)message["MessageID"],
        To = (string)message["ToName"],
        Sender = (string)message["FromName"],
        Subject = (string)message["Subject"],
        Created = (DateTime)message["Created"],
        numMsgStatusID = status
    };

    private static string SizeText(int bytes) => $"{Math.Max(1, (bytes + 1023) / 1024)} KB";

    /// <summary>
    /// The broadcast messages of the caller's association that are running today. A message kept as
    /// a path on this server is answered as an absolute link, and the page is served below.
    /// </summary>
    private static void MapNews(RouteGroupBuilder api, Store store)
    {
        api.MapAuthPost("ProfileService/GetBroadcastMessage", store, (request, caller) =>
        {
            var today = DateTime.Today;
            var list = store.Table("newsmessages")
                .Where(n => (int)n["AssociationID"] == caller.AssociationId && (DateTime)n["StartDate"] <= today && today <= (DateTime)n["EndDate"])
                .OrderByDescending(n => (DateTime)n["StartDate"])
                .Select(n => new
                {
                    Id = (int)n["Id"],
                    StartDate = (DateTime)n["StartDate"],
                    EndDate = (DateTime)n["EndDate"],
                    Subject = (string)n["Subject"],
                    Message = Json.Absolute(request, (string)n["Message"]),
                    IsNotShowDateOnHO = (bool?)n["IsNotShowDateOnHO"] == true
                }).ToList();
            return Task.FromResult(Json.Ok(new { ListMessageDetailDTO = list }));
        });

        api.MapGet("News/Page/{id:int}", (int id) =>
        {
            var page = store.Table("newsmessages").FirstOrDefault(n => (int)n["Id"] == id && n["PageHtml"] != null);
            return page == null ? Results.NotFound() : Results.Content((string)page["PageHtml"], "text/html");
        });
    }

    private static readonly HashSet<string> StopWords = new(StringComparer.OrdinalIgnoreCase)
    {
        "what", "when", "where", "which", "whose", "there", "that", "with", "from", "about", "have", "will", "your"
    };

    /// <summary>
    /// Chat sessions: Init opens one for the caller, AskVelberel answers within it, End closes it.
    /// </summary>
    private static void MapAIBot(RouteGroupBuilder api, Store store)
    {
        api.MapAuthPost("api/AI/Init", store, async (request, caller) =>
        {
            var session = (string)(await Json.Read(request))?["Session"];
            if (string.IsNullOrWhiteSpace(session))
            {
                return Json.Error(StatusCodes.Status400BadRequest, "A session id is required.");
            }
            lock (store.Sync)
            {
                store.Table("aisessions").RemoveAll(s => (string)s["Session"] == session);
                store.Table("aisessions").Add(new JObject
                {
                    ["Session"] = session,
                    ["WebLoginID"] = caller.WebLoginId,
                    ["AssociationID"] = caller.AssociationId,
                    ["Started"] = DateTime.Now,
                    ["Questions"] = new JArray()
                });
            }
            return Json.Ok(new { Session = session });
        });

        api.MapAuthPost("api/AI/AskVelberel", store, async (request, caller) =>
        {
            var body = await Json.Read(request);
            var question = ((string)body?["Question"])?.Trim();
            lock (store.Sync)
            {
                var session = OpenSession(store, caller, (string)body?["Session"]);
                if (session == null)
                {
                    return Json.Error(StatusCodes.Status404NotFound, "The chat session has ended. Open the assistant again.");
                }
                if (string.IsNullOrWhiteSpace(question))
                {
                    return Json.Error(StatusCodes.Status400BadRequest, "A question is required.");
                }
                ((JArray)session["Questions"]).Add(question);
                var (answer, link) = Answer(store, caller, question);
                return Json.Ok(new { Answer = answer, Link = link });
            }
        });

        api.MapAuthPost("api/AI/End", store, async (request, caller) =>
        {
            var sessionId = (string)(await Json.Read(request))?["Session"];
            lock (store.Sync)
            {
                var session = OpenSession(store, caller, sessionId);
                if (session == null)
                {
                    return Json.Error(StatusCodes.Status404NotFound, "The chat session was not found.");
                }
                store.Table("aisessions").Remove(session);
            }
            return Json.Ok(new { Session = sessionId });
        });
    }

    private static JObject OpenSession(Store store, Caller caller, string sessionId) =>
        store.Table("aisessions").FirstOrDefault(s => (string)s["Session"] == sessionId && (int)s["WebLoginID"] == caller.WebLoginId);

    /// <summary>
    /// The association's entry whose words best cover the question's words (longer than three
    /// letters, common question words left out): its FAQ (questions count double), the documents
    /// the caller may open and its knowledge entries.
    /// </summary>
    private static (string Answer, string Link) Answer(Store store, Caller caller, string question)
    {
        var asked = Words(question).ToHashSet();
        var candidates = new List<(string Key, string Answer, string Link)>();

        var faqCategories = store.Table("faqcategories")
            .Where(c => AssociationOf(c) == caller.AssociationId).Select(c => (int?)c["Id"]).ToHashSet();
        foreach (var faq in store.Table("faqs").Where(f => faqCategories.Contains((int?)f["CategoryId"]) || AssociationOf(f) == caller.AssociationId))
        {
            candidates.Add(($"{faq["Question"]} {faq["Question"]} {faq["Answer"]}", PlainText((string)faq["Answer"]), null));
        }
        foreach (var document in DocumentsEndpoints.Files(store, caller, DocumentsEndpoints.Folders(store, caller).ToList()))
        {
            var name = (string)document["Description"];
            if (!string.IsNullOrWhiteSpace(name))
            {
                candidates.Add((name, $"The association's document \"{name}\" covers this; open it from Documents.", name));
            }
        }
        foreach (var entry in store.Table("aiknowledge").Where(k => AssociationOf(k) == caller.AssociationId))
        {
            candidates.Add(($"{entry["Question"]} {entry["Question"]} {entry["Answer"]}", (string)entry["Answer"], null));
        }

        var best = candidates
            .Select(c => (Candidate: c, Score: Words(c.Key).Count(asked.Contains)))
            .Where(c => c.Score > 0)
            .OrderByDescending(c => c.Score)
            .FirstOrDefault();
        return best.Score > 0
            ? (best.Candidate.Answer, best.Candidate.Link)
            : ($"I could not find \"{question}\" in {caller.Association["Name"]}'s FAQ or documents. Try other words, or send the management a message from the Message Center.", null);
    }

    private static int? AssociationOf(JObject row) => (int?)(row["AssociationID"] ?? row["AssociationId"]);

    private static List<string> Words(string text) =>
        Regex.Matches(PlainText(text ?? "").ToLowerInvariant(), "[a-z0-9]+")
            .Select(m => m.Value.Length > 3 && m.Value.EndsWith("s") ? m.Value[..^1] : m.Value)
            .Where(w => w.Length > 3 && !StopWords.Contains(w))
            .ToList();

    private static string PlainText(string html) => Regex.Replace(html ?? "", "<[^>]+>", "");
}
