// Stand-in for the game hall's servers, on this machine's loopback: an HTTP web service (config,
// login, player data, ad counts, the diamond-to-gold exchange, the VIP list and its orders, the
// pictures) that computes its replies from data.json beside it and keeps the players' state in
// memory, and a TCP game server that prints each line a client sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class GameHallServer
{
    private static readonly JsonSerializerOptions readable = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    private readonly JsonObject data;
    private readonly JsonObject config;
    private readonly string picDir;
    private readonly TextWriter log;
    private readonly string baseUrl;
    private readonly HttpListener web = new HttpListener();
    private readonly TcpListener game;
    private int orders;
    private int clients;

    /// <summary>A setting from the environment, or its default.</summary>
    public static string Setting(string name, string defaultValue)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }

    /// <summary>Starts both servers on loopback; what they get and answer goes to log.</summary>
    public static GameHallServer Start(int webPort, int gamePort, TextWriter log)
    {
        GameHallServer server = new GameHallServer(webPort, gamePort, log);
        server.web.Start();
        server.game.Start();
        Task.Run(server.ServeWeb);
        Task.Run(server.ServeGame);
        return server;
    }

    private GameHallServer(int webPort, int gamePort, TextWriter log)
    {
        string dir = AppContext.BaseDirectory;
        data = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "data.json"))).AsObject();
        config = data["config"].AsObject();
        picDir = Path.Combine(dir, "pic");
        this.log = TextWriter.Synchronized(log);
        baseUrl = "http://127.0.0.1:" + webPort + "/";
        web.Prefixes.Add(baseUrl);
        game = new TcpListener(IPAddress.Loopback, gamePort);
    }

    public void Stop()
    {
        web.Close();
        game.Stop();
    }

    // ---------------------------------------------------------------- web service

    private async Task ServeWeb()
    {
        while (web.IsListening)
        {
            HttpListenerContext context;
            try { context = await web.GetContextAsync(); }
            catch (Exception) { return; }
            try { Answer(context); }
            catch (Exception e)
            {
                log.WriteLine("[web] error: " + e.Message);
                context.Response.StatusCode = 500;
                context.Response.Close();
            }
        }
    }

    private void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath.Trim('/');
        byte[] body;
        if (path.StartsWith("pic/"))
        {
            string file = Path.Combine(picDir, Path.GetFileName(path));
            log.WriteLine("[web] " + path + (File.Exists(file) ? "" : " (none)"));
            if (!File.Exists(file)) { context.Response.StatusCode = 404; context.Response.Close(); return; }
            body = File.ReadAllBytes(file);
            context.Response.ContentType = "image/png";
        }
        else
        {
            Dictionary<string, string> form = ReadForm(context.Request);
            log.WriteLine("[web] " + path + " " + string.Join(" ", form.Where(p => p.Key != "password").Select(p => p.Key + "=" + p.Value)));
            JsonObject reply;
            lock (data) reply = Service(path, form);
            if (reply == null) { context.Response.StatusCode = 404; context.Response.Close(); return; }
            string text = reply.ToJsonString(readable);
            log.WriteLine("[web]   -> " + text);
            body = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = "application/json; charset=utf-8";
        }
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
        foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
        }
        return form;
    }

    private JsonObject Service(string service, Dictionary<string, string> form)
    {
        switch (service)
        {
            case "getsysconfig": return Ok(Config(Number(form, "version")));
            case "login": return Login(form);
            case "getvipinfo": return Ok(new JsonArray(data["vip"].AsArray().Select(VipItem).ToArray()));
        }
        JsonObject user = Users().FirstOrDefault(u => (int)u["userid"] == Number(form, "userid"));
        if (user == null) return Refuse(10, "请先登录");
        switch (service)
        {
            case "adgetcount": return Ok(AdCounts(user));
            case "stonetogold": return Exchange(user, Number(form, "stone"));
            case "createviporder": return Order(user, Number(form, "paytype"), Number(form, "id"), Number(form, "costmoney"));
            case "queryuserinfo": return Ok(Player(user));
        }
        return null;
    }

    private static int Number(Dictionary<string, string> form, string key)
    {
        int n;
        return form.ContainsKey(key) && int.TryParse(form[key], out n) ? n : -1;
    }

    private static JsonObject Ok(JsonNode replyData)
    {
        return new JsonObject { ["result"] = 0, ["message"] = "", ["data"] = replyData };
    }

    private static JsonObject Refuse(int result, string message)
    {
        return new JsonObject { ["result"] = result, ["message"] = message };
    }

    private IEnumerable<JsonObject> Users() { return data["accounts"].AsArray().Select(u => u.AsObject()); }

    /// <summary>"1.2.3" as the client counts it: 10203.</summary>
    private static int VersionNumber(string version)
    {
        return version.Split('.').Aggregate(0, (n, part) => n * 100 + int.Parse(part));
    }

    /// <summary>The config, with the welcome picture's address and, for an older client, the update.</summary>
    private JsonObject Config(int clientVersion)
    {
        JsonObject reply = config.DeepClone().AsObject();
        foreach (string own in new[] { "latest_version", "updateinfo", "ismust", "welcome_pic", "gold_per_diamond" }) reply.Remove(own);
        int latest = VersionNumber((string)config["latest_version"]);
        reply["version"] = latest;
        reply["welcome_pic_url"] = baseUrl + "pic/" + (string)config["welcome_pic"];
        if (clientVersion < latest)
        {
            reply["updateInfo"] = new JsonObject { ["version"] = (string)config["latest_version"], ["updateinfo"] = (string)config["updateinfo"], ["ismust"] = (int)config["ismust"] };
        }
        return reply;
    }

    private JsonObject Login(Dictionary<string, string> form)
    {
        string account;
        form.TryGetValue("account", out account);
        JsonObject user = Users().FirstOrDefault(u => (string)u["account"] == account);
        if (user == null || form.GetValueOrDefault("logintype") != (string)user["logintype"]) return Refuse(1, "账号不存在");
        if (form.GetValueOrDefault("password") != (string)user["password"]) return Refuse(2, "密码错误");
        return Ok(Player(user));
    }

    /// <summary>The player's fields; the titles lead with the "none" title -1.</summary>
    private static JsonObject Player(JsonObject user)
    {
        JsonArray titles = new JsonArray(new JsonObject { ["id"] = -1, ["title"] = "" });
        foreach (JsonNode t in user["titles"].AsArray()) titles.Add(t.DeepClone());
        JsonObject player = new JsonObject();
        foreach (string key in new[] { "userid", "nickname", "gold", "diamond", "isvip", "title" }) player[key] = user[key].DeepClone();
        player["titles"] = titles;
        return player;
    }

    private JsonObject AdCounts(JsonObject user)
    {
        return new JsonObject
        {
            ["adStonecount"] = (int)user["adStonecount"], ["adStonecountlimit"] = (int)config["ad_stone_limit"],
            ["adGoldcount"] = (int)user["adGoldcount"], ["adGoldcountlimit"] = (int)config["ad_gold_limit"],
            ["adStandingscount"] = (int)user["adStandingscount"], ["adStandingscountlimit"] = (int)config["ad_standings_limit"],
        };
    }

    /// <summary>Takes the diamonds the player holds and gives the configured gold for each.</summary>
    private JsonObject Exchange(JsonObject user, int stone)
    {
        if (stone <= 0) return Refuse(3, "兑换数量不正确");
        if (stone > (int)user["diamond"]) return Refuse(4, "钻石不足，请先充值");
        user["diamond"] = (int)user["diamond"] - stone;
        user["gold"] = (int)user["gold"] + stone * (int)config["gold_per_diamond"];
        return Ok(new JsonObject { ["gold"] = (int)user["gold"], ["diamond"] = (int)user["diamond"] });
    }

    private JsonObject VipItem(JsonNode item)
    {
        return new JsonObject { ["id"] = (int)item["id"], ["title"] = (string)item["title"], ["iconUrl"] = baseUrl + "pic/" + (string)item["icon"], ["costMoney"] = (int)item["costMoney"] };
    }

    /// <summary>An unpaid order for the item chosen, at its price, for Alipay (1) or WeChat (2).</summary>
    private JsonObject Order(JsonObject user, int payType, int id, int costMoney)
    {
        JsonNode item = data["vip"].AsArray().FirstOrDefault(v => (int)v["id"] == id);
        if (item == null) return Refuse(5, "没有这个会员项目");
        if (costMoney != (int)item["costMoney"]) return Refuse(6, "价格不符");
        if (payType != 1 && payType != 2) return Refuse(7, "不支持的支付方式");
        orders++;
        return Ok(string.Format("orderid=VIP{0:D6}&userid={1}&item={2}&subject={3}&total_fee={4}&pay={5}",
            orders, (int)user["userid"], id, (string)item["title"], costMoney, payType == 1 ? "alipay" : "wxpay"));
    }

    // ---------------------------------------------------------------- game server

    private async Task ServeGame()
    {
        while (true)
        {
            TcpClient client;
            try { client = await game.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            int n = Interlocked.Increment(ref clients);
            log.WriteLine("[game] client " + n + " connected");
            _ = Task.Run(() => ReadLines(client, n));
        }
    }

    private void ReadLines(TcpClient client, int n)
    {
        using (client)
        using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null) log.WriteLine("[game] client " + n + ": " + Readable(line));
            }
            catch (IOException) { }
        }
        log.WriteLine("[game] client " + n + " left");
    }

    private static string Readable(string line)
    {
        try { return JsonNode.Parse(line).ToJsonString(readable); }
        catch (JsonException) { return line; }
    }
}
