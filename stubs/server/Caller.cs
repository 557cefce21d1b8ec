// Stand-in for the app's REST backend: who is calling. Authenticated calls carry
// "Authorization: Bearer {json UserVerificationDTO}" with the ids encrypted by the app's
// EncryptionService; the login id picks the signed-in user and the property id the account.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelviRo.Core.DTOs;
using SelviRo.Core.Services;

namespace SelviRo.Server;

public class Caller
{
    public JObject User { get; init; }
    public JObject Property { get; init; }
    public int WebLoginId => (int)User["WebLoginID"];
    public int AssociationId => (int)Property["AssociationID"];
    public int PropertyId => (int)Property["PropertyID"];
    public string AccountNumber => (string)Property["AccountNumber"];
    public bool IsBoardMember => (bool?)User["IsBoardMember"] == true && BoardAssociations.Contains(AssociationId);
    public IEnumerable<int> BoardAssociations => (User["BoardAssociations"] as JArray)?.Select(t => (int)t) ?? Enumerable.Empty<int>();
    public JObject Association { get; init; }

    /// <summary>
    /// The signed-in caller, or null when the request carries no valid token.
    /// </summary>
    public static Caller From(HttpRequest request, Store store)
    {
        var header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        UserVerificationDTO token;
        try
        {
            token = JsonConvert.DeserializeObject<UserVerificationDTO>(header.Substring(7));
        }
        catch (JsonException)
        {
            return null;
        }
        if (token == null || !int.TryParse(EncryptionService.DecryptData(token.WebLoginID), out var webLoginId))
        {
            return null;
        }
        var user = store.Table("users").FirstOrDefault(u => (int)u["WebLoginID"] == webLoginId);
        // A deleted login's token no longer signs anyone in.
        if (user == null || (bool?)user["Deleted"] == true)
        {
            return null;
        }
        int.TryParse(EncryptionService.DecryptData(token.PropertyID), out var propertyId);
        var property = Properties(user, store).FirstOrDefault(p => (int)p["PropertyID"] == propertyId)
                       ?? Properties(user, store).FirstOrDefault();
        if (property == null)
        {
            return null;
        }
        var association = store.Table("associations").FirstOrDefault(a => (int)a["AssociationID"] == (int)property["AssociationID"]);
        return new Caller { User = user, Property = property, Association = association };
    }

    /// <summary>
    /// The properties (accounts) a user may sign in to, the default one first.
    /// </summary>
    public static IEnumerable<JObject> Properties(JObject user, Store store)
    {
        var ids = (user["PropertyIDs"] as JArray)?.Select(t => (int)t).ToList() ?? new List<int>();
        return store.Table("properties").Where(p => ids.Contains((int)p["PropertyID"])).OrderBy(p => ids.IndexOf((int)p["PropertyID"]));
    }
}

public static class CallerEndpointExtensions
{
    /// <summary>
    /// Runs handler for a signed-in caller; a request without a valid token gets 401, which the
    /// app's clients treat as changed credentials.
    /// </summary>
    public static RouteHandlerBuilder MapAuthPost(this IEndpointRouteBuilder api, string pattern, Store store, Func<HttpRequest, Caller, Task<IResult>> handler) =>
        api.MapPost(pattern, async (HttpRequest request) =>
        {
            var caller = Caller.From(request, store);
            return caller == null ? Json.Error(StatusCodes.Status401Unauthorized, "Not signed in.") : await handler(request, caller);
        });
}
