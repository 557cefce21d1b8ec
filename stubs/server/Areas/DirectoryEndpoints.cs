// Stand-in for the app's REST backend: the association's directories with their members, and the
// home-owner list. Both read data/residents.json: a row either names a seeded user and property or
// holds a made-up resident; only residents who allow it are listed in a directory.
using Newtonsoft.Json.Linq;
using SelviRo.Core.Services;
using SelviRo.Directory.Models;

namespace SelviRo.Server.Areas;

public static class DirectoryEndpoints
{
    public static void Map(RouteGroupBuilder api, Store store)
    {
        api.MapAuthPost("DirectoryService/GetAllDirectory", store, (request, caller) =>
        {
            if (!CoreEndpoints.ConfigFor(caller).DirectoryInfo.WidgetAvailable)
            {
                return Task.FromResult(Json.Error(StatusCodes.Status403Forbidden, "The directory is not available."));
            }
            var directories = store.Table("directories")
                .Where(d => (int)d["AssociationID"] == caller.AssociationId)
                .Select(d => new DirectoryListDTO
                {
                    DirectoryName = (string)d["DirectoryName"],
                    DirectoryID = (string)d["DirectoryID"],
                    DirID = (string)d["DirectoryID"]
                });
            return Task.FromResult(Json.Ok(new DirectoryListResponseDTO { ListDirectoryListDTO = directories.ToList() }));
        });

        api.MapAuthPost("DirectoryService/GetDirectoryUserList", store, async (request, caller) =>
        {
            var criteria = await Json.Read<DirectoryUserDetailRequestDTO>(request);
            var directoryId = EncryptionService.DecryptData(criteria?.DirectoryID ?? "");
            var directory = store.Table("directories").FirstOrDefault(d =>
                (int)d["AssociationID"] == caller.AssociationId && (string)d["DirectoryID"] == directoryId);
            if (directory == null)
            {
                return Json.Invalid("The directory was not found.", new { DirectoryUserListDTO = new object[0] });
            }
            var members = Residents(store, caller.AssociationId)
                .Where(r => (bool?)r["ListInDirectory"] == true && (r["Directories"] as JArray)?.Any(t => (string)t == directoryId) == true)
                .OrderBy(r => (string)r["LastName"]).ThenBy(r => (string)r["FirstName"])
                .Select(r => new DirectoryUserListDTO
                {
                    DirListID = (string)r["Id"],
                    DirID = directoryId,
                    PropertyID = (string)r["PropertyID"],
                    PropertyAddrID = (string)r["PropertyID"],
                    WebUserId = (string)r["WebLoginID"],
                    Name = $"{r["FirstName"]} {r["LastName"]}".Trim(),
                    AdditionalOwnerName = (string)r["AdditionalOwner"] ?? "",
                    StreetNo = (int?)r["StreetNumber"],
                    Address = $"{r["StreetNumber"]} {r["StreetAddress"]}".Trim(),
                    City = (string)r["City"] ?? "",
                    State = (string)r["State"] ?? "",
                    Zip = (string)r["Zip"] ?? "",
                    UnitNumber = (string)r["Unit"] ?? "",
                    Phone = CoreEndpoints.Encrypt(r["HomePhone"]),
                    WorkPhoneNumber = CoreEndpoints.Encrypt(r["WorkPhone"]),
                    MobileNumber = CoreEndpoints.Encrypt(r["MobilePhone"]),
                    Email = CoreEndpoints.Encrypt(r["Email"]),
                    DirectoryType = (int?)directory["DirectoryType"] ?? 0
                });
            return Json.Ok(new DirectoryUserDetailResponseDTO { DirectoryUserListDTO = members.ToList() });
        });

        api.MapAuthPost("HomeOwnerService/GetHomeOwnerList", store, (request, caller) =>
        {
            if (!CoreEndpoints.ConfigFor(caller).HomeOwnerList.WidgetAvailable)
            {
                return Task.FromResult(Json.Error(StatusCodes.Status403Forbidden, "The home-owner list is not available."));
            }
            var owners = Residents(store, caller.AssociationId)
                .Where(r => (bool?)r["IsOwner"] != false)
                .Select(r => new JObject
                {
                    ["Id"] = r["Id"],
                    ["Name"] = $"{r["FirstName"]} {r["LastName"]}".Trim(),
                    ["LastName"] = r["LastName"],
                    ["AdditionalOwner"] = r["AdditionalOwner"],
                    ["Email"] = r["Email"],
                    ["HomePhone"] = r["HomePhone"],
                    ["WorkPhone"] = r["WorkPhone"],
                    ["MobilePhone"] = r["MobilePhone"],
                    ["Address"] = new JObject
                    {
                        ["StreetNumber"] = r["StreetNumber"],
                        ["Address1"] = r["StreetAddress"],
                        ["Address2"] = r["AdditionalAddress"],
                        ["City"] = r["City"],
                        ["State"] = r["State"],
                        ["Zip"] = r["Zip"],
                        ["Unit"] = r["Unit"]
                    }
                });
            return Task.FromResult(Json.Ok(new { HomeOwnerListDTO = owners }));
        });
    }

    /// <summary>
    /// The residents of an association, each a flat row: a seeded user's row takes the name, phones
    /// and e-mail from the user and the address from the property.
    /// </summary>
    private static IEnumerable<JObject> Residents(Store store, int associationId)
    {
        foreach (var row in store.Table("residents"))
        {
            var resident = (JObject)row.DeepClone();
            if (row["WebLoginID"] != null)
            {
                var user = store.Table("users").FirstOrDefault(u => (int)u["WebLoginID"] == (int)row["WebLoginID"]);
                var property = store.Table("properties").FirstOrDefault(p => (int)p["PropertyID"] == (int)row["PropertyID"]);
                if (user == null || property == null)
                {
                    continue;
                }
                resident["AssociationID"] = property["AssociationID"];
                resident["Email"] = user["EmailAddress"];
                foreach (var field in new[] { "FirstName", "LastName", "HomePhone", "WorkPhone", "MobilePhone" })
                {
                    resident[field] = user[field];
                }
                foreach (var field in new[] { "StreetNumber", "StreetAddress", "AdditionalAddress", "City", "State", "Zip", "Unit" })
                {
                    resident[field] = property[field];
                }
            }
            if ((int?)resident["AssociationID"] == associationId)
            {
                yield return resident;
            }
        }
    }
}
