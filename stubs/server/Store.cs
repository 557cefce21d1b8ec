// Stand-in for the app's REST backend: the in-memory store. Each table is a JSON array of rows,
// seeded from data/<table>.json; what the app posts is added to the tables and shows in later
// answers. Rows are Newtonsoft JObjects so each area keeps the fields its DTOs carry.
using Newtonsoft.Json.Linq;

namespace SelviRo.Server;

public class Store
{
    private readonly Dictionary<string, List<JObject>> _tables = new(StringComparer.OrdinalIgnoreCase);

    private string _dataDir;

    public object Sync { get; } = new();

    public static Store Load(string dataDir)
    {
        var store = new Store { _dataDir = dataDir };
        store.Reset();
        return store;
    }

    /// <summary>
    /// Drops what was posted: every table holds its seed data again (in the same list objects).
    /// </summary>
    public void Reset()
    {
        lock (Sync)
        {
            foreach (var rows in _tables.Values)
            {
                rows.Clear();
            }
            foreach (var file in System.IO.Directory.GetFiles(_dataDir, "*.json"))
            {
                var token = JToken.Parse(File.ReadAllText(file));
                var rows = token is JArray array ? array.OfType<JObject>().ToList() : new List<JObject> { (JObject)token };
                Table(Path.GetFileNameWithoutExtension(file)).AddRange(rows);
            }
        }
    }

    /// <summary>
    /// The rows of a table (an empty table when the data has none). Callers lock Sync while they
    /// change a table.
    /// </summary>
    public List<JObject> Table(string name)
    {
        lock (Sync)
        {
            if (!_tables.TryGetValue(name, out var rows))
            {
                rows = new List<JObject>();
                _tables[name] = rows;
            }
            return rows;
        }
    }

    /// <summary>
    /// Adds a row, giving it the next number in its id field when it has none.
    /// </summary>
    public JObject Add(string table, JObject row, string idField = "Id")
    {
        lock (Sync)
        {
            var rows = Table(table);
            if (row[idField] == null || row[idField].Type == JTokenType.Null || (row[idField].Type == JTokenType.Integer && (int)row[idField] == 0))
            {
                row[idField] = rows.Select(r => (int?)r[idField] ?? 0).DefaultIfEmpty(0).Max() + 1;
            }
            rows.Add(row);
            return row;
        }
    }
}
