// Stand-in for the app's REST backend: the association's document library (folders, their files
// and a file's stored bytes). Folders marked private are for the association's board members only.
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;
using SelviRo.Documents.DTOs;

namespace SelviRo.Server.Areas;

public static class DocumentsEndpoints
{
    /// <summary>The id the app asks for to get the top level.</summary>
    private const int Root = -1;

    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapGet("api/Documents/{id}", (HttpRequest request, string id) =>
        {
            var caller = Caller.From(request, store);
            if (caller == null)
            {
                return Json.Error(StatusCodes.Status401Unauthorized, "Not signed in.");
            }
            var folders = Folders(store, caller).ToList();
            if (!int.TryParse(EncryptionService.DecryptData(id), out var folderId)
                || (folderId != Root && folders.All(f => (int)f["DocTypeId"] != folderId)))
            {
                return Json.Error(StatusCodes.Status404NotFound, "The folder was not found.");
            }
            var files = Files(store, caller, folders).ToList();
            return Json.Ok(new JObject
            {
                ["Folders"] = new JArray(folders.Where(f => (int)f["ParentId"] == folderId).Select(f => new JObject
                {
                    ["DocTypeId"] = ((int)f["DocTypeId"]).ToString(),
                    ["ParentId"] = ((int)f["ParentId"]).ToString(),
                    ["FolderName"] = f["FolderName"],
                    ["Description"] = f["Description"],
                    ["Private"] = f["Private"],
                    ["AssociationId"] = ((int)f["AssociationId"]).ToString(),
                    ["DocumentCount"] = files.Count(file => (int)file["DocTypeId"] == (int)f["DocTypeId"])
                })),
                ["Files"] = new JArray(files.Where(f => (int)f["DocTypeId"] == folderId).Select(f => new JObject
                {
                    ["FileId"] = ((int)f["FileId"]).ToString(),
                    ["CreatedDate"] = f["CreatedDate"],
                    ["AssociationId"] = ((int)f["AssociationId"]).ToString(),
                    ["DocTypeId"] = ((int)f["DocTypeId"]).ToString(),
                    ["Description"] = f["Description"],
                    ["SaveAs"] = f["SaveAs"],
                    ["Size"] = Convert.FromBase64String((string)f["Content"]).Length,
                    ["FileExtension"] = f["FileExtension"]
                }))
            });
        });

        api.MapAuthPost("DocumentsService/GetDocumentDetail", store, async (request, caller) =>
        {
            var criteria = await Json.Read<DocumentAttachmentRequestDTO>(request);
            int.TryParse(EncryptionService.DecryptData(criteria?.DocumentAttachmentID), out var fileId);
            int.TryParse(EncryptionService.DecryptData(criteria?.DocumentID), out var folderId);
            var folders = Folders(store, caller).ToList();
            var file = Files(store, caller, folders).FirstOrDefault(f => (int)f["FileId"] == fileId && (int)f["DocTypeId"] == folderId);
            if (file == null)
            {
                return Json.Error(StatusCodes.Status404NotFound, "The document was not found.");
            }
            return Json.Ok(new DocumentAttachmentResponseDTO
            {
                DocumentID = folderId.ToString(),
                DocumentType = (string)folders.FirstOrDefault(f => (int)f["DocTypeId"] == folderId)?["FolderName"],
                DocumentFileName = (string)file["Description"],
                DocumentSaveAs = (string)file["SaveAs"],
                AttachmentToBase64String = (string)file["Content"]
            });
        });
    }

    /// <summary>The association's folders the caller may open (private ones for its board only).</summary>
    internal static IEnumerable<JObject> Folders(Store store, Caller caller) =>
        store.Table("documentfolders").Where(f => (int)f["AssociationId"] == caller.AssociationId
                                                  && ((int?)f["Private"] != 1 || caller.IsBoardMember));

    /// <summary>The association's files at the top level or in a folder the caller may open.</summary>
    internal static IEnumerable<JObject> Files(Store store, Caller caller, List<JObject> folders) =>
        store.Table("documentfiles").Where(f => (int)f["AssociationId"] == caller.AssociationId
                                                && ((int)f["DocTypeId"] == Root || folders.Any(d => (int)d["DocTypeId"] == (int)f["DocTypeId"])));
}
