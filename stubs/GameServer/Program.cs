// Stand-in for the game's two servers (game-server.example and scores.example), answering by path whatever the host:
// the two leaderboards, score uploads, the current version and the update log. In memory.
var app = WebApplication.Create(args);
var boards = new Dictionary<string, Dictionary<string, int>> { ["score"] = new(), ["score2"] = new() };
string version = app.Configuration["version"] ?? "1.0";
string log = app.Configuration["log"] ?? "";

app.MapGet("/test/getv.txt", () => version);
app.MapGet("/test/log.txt", () => log);

// a board, best first, as name#score@name#score
app.MapGet("/{board}", (string board) =>
{
    if (!boards.TryGetValue(board, out var scores)) return Results.NotFound();
    lock (scores)
        return Results.Text(string.Join("@", scores.OrderByDescending(e => e.Value).Take(100).Select(e => e.Key + "#" + e.Value)));
});

// an upload: kept when its check number is the one the game computes
app.MapPost("/{board}", async (string board, HttpRequest request) =>
{
    if (!boards.TryGetValue(board, out var scores)) return Results.NotFound();
    var form = await request.ReadFormAsync();
    string name = form["name"];
    if (string.IsNullOrEmpty(name) || !int.TryParse(form["score"], out int score) || !int.TryParse(form["IC"], out int check)
        || check != (3 * score + 62) % 100 - 1)
        return Results.Text("N");
    lock (scores)
        scores[name] = Math.Max(score, scores.GetValueOrDefault(name, int.MinValue));
    return Results.Text("Y");
});

app.Run();
