// Stand-in for the app's REST backend: JSON in and out with Newtonsoft, as the app's clients
// write and read it (property names as declared, read case-insensitively).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SelviRo.Server;

public static class Json
{
    public static async Task<T> Read<T>(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        return string.IsNullOrWhiteSpace(text) ? default : JsonConvert.DeserializeObject<T>(text);
    }

    public static Task<JObject> Read(HttpRequest request) => Read<JObject>(request);

    /// <summary>
    /// A link kept in the data as a path on this server ("/...") made absolute for the request's host.
    /// </summary>
    public static string Absolute(HttpRequest request, string link) =>
        link != null && link.StartsWith("/") ? $"{request.Scheme}://{request.Host}{link}" : link;

    public static IResult Ok(object value) =>
        Results.Content(JsonConvert.SerializeObject(value), "application/json");

    /// <summary>
    /// An error the app's clients read: the status code and {"exceptionMessage": message}.
    /// </summary>
    public static IResult Error(int statusCode, string message) =>
        Results.Content(JsonConvert.SerializeObject(new { exceptionMessage = message }), "application/json", statusCode: statusCode);

    /// <summary>
    /// A response DTO carrying one validation message, the way the app's services report a refused request.
    /// </summary>
    public static IResult Invalid(string message, object extra = null)
    {
        var body = extra == null ? new JObject() : JObject.FromObject(extra);
        body["ValidationMessages"] = new JArray(new JObject { ["Code"] = "400", ["Message"] = message });
        return Ok(body);
    }
}
