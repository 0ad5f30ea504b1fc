// Stand-in for the school platform's service, used for running and testing ElteDex here.
// HTTPS on 127.0.0.1 only. Settings (environment):
//   PLATFORM_STUB_PORT   port (default 8443)
//   PLATFORM_STUB_STATE  state file written after every change (default stubs/state.json)
//   PLATFORM_STUB_SEED   seed file read at start and by POST /reset (default stubs/seed.json)
//   PLATFORM_STUB_CERT   PFX with the server certificate (default stubs/.cert/localhost.pfx, no password)
using System.Net;
using System.Text.Json.Nodes;
using Platform;

static string StubsDir()
{
    // The stubs folder is the first folder above the program that holds seed.json.
    for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        if (File.Exists(Path.Combine(dir.FullName, "seed.json"))) return dir.FullName;
    return Directory.GetCurrentDirectory();
}

var stubs = StubsDir();
var port = int.Parse(Environment.GetEnvironmentVariable("PLATFORM_STUB_PORT") ?? "8443");
var statePath = Environment.GetEnvironmentVariable("PLATFORM_STUB_STATE") ?? Path.Combine(stubs, "state.json");
var seedPath = Environment.GetEnvironmentVariable("PLATFORM_STUB_SEED") ?? Path.Combine(stubs, "seed.json");
var certPath = Environment.GetEnvironmentVariable("PLATFORM_STUB_CERT") ?? Path.Combine(stubs, ".cert", "localhost.pfx");
var host = $"localhost:{port}";

var service = new Service(seedPath, statePath, $"https://{host}");
service.Save();

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port, l => l.UseHttps(certPath, "")));
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
var jsonOptions = new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

// Host lookup: tells the program where to send its batches.
app.MapPost("/get_responsible_host.php", async (HttpRequest req) =>
{
    var login = req.HasFormContentType ? (await req.ReadFormAsync())["login"].ToString() : "";
    return Results.Text($"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<response><login>{WebUtility.HtmlEncode(login)}</login><host>{host}</host></response>\n", "text/xml");
});

app.MapPost("/jsonrpc.php", async (HttpRequest req) =>
{
    JsonNode? body;
    try { body = JsonNode.Parse(await new StreamReader(req.Body).ReadToEndAsync()); }
    catch (System.Text.Json.JsonException) { return Results.BadRequest("Die Anfrage ist kein gültiges JSON."); }
    var calls = body as JsonArray ?? (body is JsonObject single ? new JsonArray(single.DeepClone()) : null);
    if (calls == null) return Results.BadRequest("Die Anfrage muss ein JSON-Array von Aufrufen sein.");
    JsonArray replies;
    lock (service.Gate) replies = service.Run(calls);
    return Results.Text(replies.ToJsonString(jsonOptions), "application/json", System.Text.Encoding.UTF8);
});

// Upload address of a session file: the body (or the file part of a multipart form) is its content.
async Task<IResult> Upload(HttpRequest req, string id)
{
    using var ms = new MemoryStream();
    if (req.ContentType?.StartsWith("multipart/form-data") != true) await req.Body.CopyToAsync(ms);
    else if ((await req.ReadFormAsync()).Files.FirstOrDefault() is IFormFile part) await part.CopyToAsync(ms);
    else return Results.BadRequest("Keine Datei im Formular.");
    lock (service.Gate)
    {
        var file = service.State.SessionFiles.Find(f => f.Id == id);
        if (file == null) return Results.NotFound("Die Sitzungsdatei existiert nicht.");
        file.Content = ms.ToArray();
        service.Save();
    }
    return Results.Text("OK");
}
app.MapMethods("/session_files/{id}", new[] { "POST", "PUT" }, Upload);

app.MapGet("/session_files/{id}", (string id) =>
{
    lock (service.Gate)
    {
        var file = service.State.SessionFiles.Find(f => f.Id == id);
        return file == null ? Results.NotFound("Die Sitzungsdatei existiert nicht.")
            : Results.File(file.Content, "application/octet-stream", file.Name);
    }
});

// Not part of the platform: puts the seed state back so that a test starts clean.
app.MapPost("/reset", () =>
{
    lock (service.Gate) service.Reset();
    return Results.Text("OK");
});

Console.WriteLine($"Platform stand-in listening on https://{host} (127.0.0.1), state in {statePath}");
app.Run();
