// Stand-in for the SyraVex back end (the API at ConstantsServices.BaseUrl), not the real service.
// Answers from data.json (beside the program, or --data PATH); what the app sends is kept in memory.
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

// Serves the app's API from the JSON file read once at start, and keeps tables, picture bytes and
// issued tokens in process memory only. A middleware runs before every endpoint: the token path
// and /files pass freely, and any other request needs a Bearer token this process issued, or it
// gets 401 with no body. POST /tables/Pictures also decodes the base64 into /files and appends a
// document that GET /api/filedocument then returns, so a posted picture can be read back.
var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var dataPath = builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
var data = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
var noCase = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
var tokens = new ConcurrentDictionary<string, string>();
var tables = new ConcurrentDictionary<string, List<JsonNode>>(StringComparer.OrdinalIgnoreCase);
var files = new ConcurrentDictionary<string, byte[]>();
var documents = data["documents"].AsArray().Select(d => d.DeepClone()).ToList();

IEnumerable<JsonNode> List(string key) => data[key].AsArray();
string Text(JsonNode node, string key) => node[key]?.ToString();
string B64(byte[] bytes) => Base64Url.EncodeToString(bytes);
JsonNode StoreBy(string key, string value) => List("stores").FirstOrDefault(s => Text(s, key) == value);

app.Use(async (context, next) =>
{
    var path = context.Request.Path;
    var auth = context.Request.Headers.Authorization.ToString();
    if (path.StartsWithSegments("/api/bulkuser/token") || path.StartsWithSegments("/files")
        || (auth.StartsWith("Bearer ") && tokens.ContainsKey(auth.Substring(7).Trim())))
    {
        await next();
        return;
    }
    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
});

app.MapPost("/api/bulkuser/token", async (HttpRequest request) =>
{
    if (!request.HasFormContentType)
    {
        return Results.BadRequest(new { error = "invalid_request" });
    }
    var form = await request.ReadFormAsync();
    var user = List("users").FirstOrDefault(u => string.Equals(Text(u, "email"), form["username"], StringComparison.OrdinalIgnoreCase)
        && Text(u, "password") == form["password"]);
    if (user == null)
    {
        return Results.BadRequest(new { error = "invalid_grant", error_description = "The user name or password is incorrect." });
    }
    var roles = user["roles"].AsArray().Select(r => r.ToString()).ToArray();
    // name and role sit between other claims: LoginValidators splits on ',' and ':' and looks up "name" and "role" keys.
    var claims = new JsonObject
    {
        ["sub"] = Text(user, "email"),
        ["name"] = Text(user, "name"),
        ["role"] = roles.FirstOrDefault() ?? "",
        ["exp"] = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeSeconds()
    };
    // The third part is random bytes, not the HMAC-SHA256 of the first two parts that the HS256
    // header names in JWT, so a token is only checked by looking it up in tokens.
    var token = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "."
        + B64(Encoding.UTF8.GetBytes(claims.ToJsonString())) + "." + B64(RandomNumberGenerator.GetBytes(32));
    tokens[token] = Text(user, "email");
    return Results.Json(new Dictionary<string, object> { ["access_token"] = token, ["token_type"] = "Bearer", ["role"] = roles });
});

app.MapGet("/api/parameters", () => Results.Json(new
{
    data = new { id = 1, products = data["products"], stores = data["stores"], configurationSettings = data["configurationSettings"] }
}));

app.MapGet("/api/categoryitems", () => Results.Json(new { data = data["categoryItems"] }));

app.MapGet("/api/hypotheticalinventory", (string storeNumber) =>
    Results.Json(new { data = List("hypotheticalInventories").Where(h => Text(h, "storeNumber") == storeNumber) }));

app.MapGet("/api/hypotheticalinventory/category", (string storeNumber) =>
    Results.Json(new { data = List("categoryTotals").Where(c => Text(c, "storeNumber") == storeNumber) }));

app.MapGet("/api/messageboards", () => Results.Json(new { data = List("messages").Where(m => (bool)m["active"]) }));

app.MapGet("/api/trainingvideos", () => Results.Json(new { data = List("videos").Where(v => (bool)v["active"]) }));

app.MapGet("/api/filedocument", (int typeFile, string storeNumber, string dateFrom) =>
{
    var from = DateTime.MinValue;
    if (!string.IsNullOrEmpty(dateFrom) && !DateTime.TryParse(dateFrom, CultureInfo.InvariantCulture, DateTimeStyles.None, out from))
    {
        return Results.BadRequest(new { data = (object)null, successful = false, statusCode = "400", message = "dateFrom is not a date" });
    }
    lock (documents)
    {
        var found = documents.Where(d => (int)d["typeFile"] == typeFile
            && (string.IsNullOrEmpty(storeNumber) || Text(d, "storeNumber") == storeNumber)
            && DateTime.Parse(Text(d, "dateCreated"), CultureInfo.InvariantCulture) >= from).ToList();
        return Results.Json(new { data = found, successful = true, statusCode = "200", message = "" });
    }
});

app.MapPost("/api/filedocument", (int typeFile) => Results.Json($"received {typeFile}"));

app.MapGet("/api/salereports", (int storeId, string districtCode, string facility) =>
{
    var store = StoreBy("storeId", storeId.ToString(CultureInfo.InvariantCulture));
    if (store == null)
    {
        return Results.Json(new { data = (string)null });
    }
    var number = Text(store, "storeNumber");
    var html = new StringBuilder($"<html><head><meta charset=\"utf-8\"><title>Sales {number}</title></head><body>");
    html.Append($"<h1>{WebUtility.HtmlEncode(Text(store, "storeName"))} ({number})</h1>");
    html.Append($"<p>District {WebUtility.HtmlEncode(Text(store, "districtCode"))} - facility {WebUtility.HtmlEncode(Text(store, "facility"))}</p>");
    html.Append("<table><tr><th>Week</th><th>Category</th><th>Units</th><th>Amount</th></tr>");
    int units = 0;
    decimal amount = 0;
    foreach (var sale in data["sales"]?[number]?.AsArray() ?? new JsonArray())
    {
        units += (int)sale["units"];
        amount += (decimal)sale["amount"];
        html.Append($"<tr><td>{Text(sale, "week")}</td><td>{WebUtility.HtmlEncode(Text(sale, "category"))}</td>"
            + $"<td>{sale["units"]}</td><td>{((decimal)sale["amount"]).ToString("0.00", CultureInfo.InvariantCulture)}</td></tr>");
    }
    html.Append($"<tr><th colspan=\"2\">Total</th><th>{units}</th><th>{amount.ToString("0.00", CultureInfo.InvariantCulture)}</th></tr></table></body></html>");
    return Results.Json(new { data = html.ToString() });
});

app.MapGet("/api/merchandiserreport/{storeNumber}", (string storeNumber) =>
    Results.Json(new { data = data["reports"]?[storeNumber]?.ToString() }));

app.MapGet("/api/configurationsettings/getiosversion", () => Results.Json(new { data = data["iosVersions"] }));

app.MapPost("/tables/{table}", async (string table, HttpRequest request) =>
{
    JsonObject item;
    try
    {
        item = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync(), noCase)?.AsObject();
    }
    catch (Exception e) when (e is JsonException || e is InvalidOperationException)
    {
        return Results.BadRequest(new { error = "The body is not a JSON object." });
    }
    if (item == null)
    {
        return Results.BadRequest(new { error = "The body is not a JSON object." });
    }
    var now = DateTimeOffset.UtcNow;
    if (string.IsNullOrEmpty(Text(item, "id")))
    {
        item["id"] = Guid.NewGuid().ToString();
    }
    item["createdAt"] = now.ToString("o");
    item["updatedAt"] = now.ToString("o");
    item["version"] = Convert.ToBase64String(RandomNumberGenerator.GetBytes(8));
    if (table.Equals("Pictures", StringComparison.OrdinalIgnoreCase))
    {
        var fileName = Text(item, "fileName") ?? "picture.jpg";
        var bytes = new byte[(Text(item, "base64") ?? "").Length];
        if (!int.TryParse(Text(item, "typeFile"), out var typeFile) || !Convert.TryFromBase64String(Text(item, "base64") ?? "", bytes, out var length))
        {
            return Results.BadRequest(new { error = "A picture needs a typeFile number and base64 bytes." });
        }
        bytes = bytes[..length];
        var stored = Guid.NewGuid().ToString("N") + Path.GetExtension(fileName);
        files[stored] = bytes;
        var document = new JsonObject
        {
            ["id"] = Guid.NewGuid().ToString(),
            ["name"] = typeFile == 1 ? Path.GetFileNameWithoutExtension(fileName) + "_" + now.ToString("yyyyMMddHHmmss") : fileName,
            ["url"] = $"{request.Scheme}://{request.Host}/files/{stored}",
            ["typeFile"] = typeFile,
            ["storeNumber"] = Text(item, "storenumber"),
            ["dateCreated"] = now.ToString("s"),
            ["dateModified"] = now.ToString("s")
        };
        lock (documents)
        {
            documents.Add(document);
        }
    }
    var rows = tables.GetOrAdd(table, _ => new List<JsonNode>());
    lock (rows)
    {
        rows.Add(item);
        return Results.Json(item);
    }
});

app.MapGet("/tables/{table}", (string table) =>
{
    var rows = tables.GetOrAdd(table, _ => new List<JsonNode>());
    lock (rows)
    {
        return Results.Json(rows.ToList());
    }
});

app.MapGet("/files/{name}", (string name) =>
{
    if (!files.TryGetValue(name, out var bytes))
    {
        return Results.NotFound();
    }
    var type = bytes.Length > 2 && bytes[0] == 0x89 && bytes[1] == (byte)'P' ? "image/png"
        : bytes.Length > 2 && bytes[0] == 0xFF && bytes[1] == 0xD8 ? "image/jpeg" : "application/octet-stream";
    return Results.File(bytes, type);
});

app.Run();
