// Stand-in for the two web APIs that the programs call, which can't be had here: the dictionary
// API of 001 (GET /api/v2/entries/{language}/{word}) and the SMS receiver web API of 002
// (/api/SmsReceiver/{id}). It listens on https://localhost:44385 and keeps JSON documents in
// memory, keyed by request path, loaded at start from the file named by the first argument,
// else data.json.
using System.Collections.Concurrent;
using System.Text.Json;

string file = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data.json");
var documents = new ConcurrentDictionary<string, string>(
    JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
        .Select(pair => KeyValuePair.Create(pair.Key, pair.Value.GetRawText())));

var app = WebApplication.CreateBuilder().Build();

app.MapGet("/{**path}", (HttpRequest request) =>
    documents.TryGetValue(request.Path, out var document)
        ? Results.Text(document, "application/json")
        : Results.NotFound());

app.MapMethods("/{**path}", new[] { "POST", "PUT" }, async (HttpRequest request) =>
{
    documents[request.Path] = await new StreamReader(request.Body).ReadToEndAsync();
    return Results.Ok();
});

app.MapDelete("/{**path}", (HttpRequest request) =>
    documents.TryRemove(request.Path, out _) ? Results.Ok() : Results.NotFound());

app.Run("https://localhost:44385");
