/*
 * Starts the GameServer assembly's entry point on a free loopback port with version 2.0 and update
 * log "fixes". Every constructor points HttpClient's default proxy at that server, so the game's
 * requests to any host, such as scores.example, reach it. Post submits scores as the game does and
 * expects "Y". The board tests then read the rendered rows.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

// the update check, the leaderboards and the upload, through the servers' stand-in on a free loopback port
public class ServerTests
{
    /// <summary>
    /// A static readonly field, so one server serves every test in the class.
    /// </summary>
    static readonly string server = Start("--version", "2.0", "--log", "fixes");

    static int FreePort()
    {
        // Port 0 lets the OS pick a free port. It is released again before the server binds it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static string Start(params string[] args)
    {
        int port = FreePort();
        string url = "http://127.0.0.1:" + port;
        var main = Assembly.Load("GameServer").EntryPoint;
        new Thread(() => main.Invoke(null, new object[] { new[] { "--urls", url }.Concat(args).ToArray() })) { IsBackground = true }.Start();
        // Up to 100 tries, 100 ms apart, or about 10 s, until a connection succeeds. If none does,
        // the URL is returned anyway and the tests fail later.
        for (int i = 0; i < 100; i++)
            try { new TcpClient("127.0.0.1", port).Dispose(); break; }
            catch (SocketException) { Thread.Sleep(100); }
        return url;
    }

    public ServerTests()
    {
        Fresh();
        // Set in every constructor because the unreachable-server test replaces it.
        HttpClient.DefaultProxy = new WebProxy(server);
    }

    static void Post(string board, string name, int score)
    {
        var form = new WWWForm();
        form.AddField("name", name);
        form.AddField("score", score.ToString());
        // Check value from the score. For 12000: 3 * 12000 + 62 = 36062, mod 100 gives 62, minus 1
        // gives 61.
        form.AddField("IC", ((3 * score + 62) % 100 - 1).ToString());
        Assert.Equal("Y", new WWW("http://scores.example/" + board, form).text);
    }

    static string Line(int row) => Get<Text>("board1_name" + row).text;

    [Fact]
    public void UpdateCheckShowsTheButtonAndTheLogWhenTheVersionDiffers()
    {
        Do("load mainTable", "wait 0.06");
        Assert.NotNull(Find("updateButton"));
        Assert.Equal("fixes", Get<checkUpdate>("checkUpdate").logText.text);
        Do("click checkUpdate showLog");
        Assert.NotNull(Find("logPanel"));
        Do("click checkUpdate showLog");
        Assert.Null(Find("logPanel"));
    }

    [Fact]
    public void LeaderboardPagesRanksColoursAndUploadsABestNotYetOnline()
    {
        // p1 to p12 are posted with 12000 down to 1000. The player is p5 with 8000 already online,
        // so row 4 shows p5 in blue, first place in red, and ten rows to a page, so page two opens
        // with 11.
        for (int k = 1; k <= 12; k++) Post("score", "p" + k, (13 - k) * 1000);
        Do("pref name p5", "pref haveName 1", "pref score 8000", "pref scoreOnline 1", "load score", "wait 0.04");
        var board = Get<GetWorldScore>("board1");
        Assert.Equal("1. <color=red>p1</color>", Line(0));
        Assert.Equal("4. p4", Line(3));
        Assert.Equal("5. <color=blue>p5</color>", Line(4));
        Assert.Equal("12000", board.score[0].text);
        Assert.Equal("（已上榜）", board.infoText.text);
        Assert.Equal(("gray", "blue"), (board.button[0].sprite.name, board.button[1].sprite.name));
        Do("click board1 nextButton");
        Assert.Equal("11. p11", Line(0));
        Assert.Equal(("blue", "gray"), (board.button[0].sprite.name, board.button[1].sprite.name));
        Do("click board1 lastButton");
        Assert.Equal("1. <color=red>p1</color>", Line(0));
        Assert.Equal(0, PlayerPrefs.GetInt("red"));

        // newbie's 11500 is not yet online, so loading the board uploads it and sets scoreOnline.
        // The reload ranks it second, between 12000 and 11000, and red becomes 1.
        Do("pref name newbie", "pref score 11500", "pref scoreOnline 0", "load score", "wait 0.04");
        Assert.Equal(1, PlayerPrefs.GetInt("scoreOnline"));
        Do("load score", "wait 0.04");
        Assert.Equal("2. <color=blue>newbie</color>", Line(1));
        Assert.Equal(1, PlayerPrefs.GetInt("red"));

        Do("pref name ghost", "pref score 5", "pref scoreOnline 1", "load score", "wait 0.04");
        Assert.Equal("（未上榜）", Get<GetWorldScore>("board1").infoText.text);
    }

    [Fact]
    public void LeaderboardSaysSoWhenTheServerCannotBeReached()
    {
        // A fresh free port with nothing listening makes the request fail. Row 4 then shows the
        // failure text.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + FreePort());
        Do("load score", "wait 0.04");
        Assert.Equal("获取数据失败", Line(4));
    }

    [Fact]
    public void GameOverUploadsANamedNewBestInBothModes()
    {
        Do("pref name uploader", "pref haveName 1");
        // In each mode, a named game over sets that mode's online flag, and the board then lists
        // "name#score".
        foreach (var (scene, flag, board) in new[] { ("main", "scoreOnline", "score"), ("main 2", "scoreOnline2", "score2") })
        {
            Play(scene);
            Hit(Plane.gameObject, 3);
            Assert.Equal(1, PlayerPrefs.GetInt(flag));
            Assert.Contains("uploader#" + PlayerPrefs.GetInt(board), new WWW("http://scores.example/" + board).text);
        }
    }
}
