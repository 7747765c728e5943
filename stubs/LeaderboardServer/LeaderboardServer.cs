// Stand-in for the game's leaderboard server: four POST endpoints over HttpListener, players kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class LeaderboardServer
{
    private class Player
    {
        public int Id;
        public string GameName;
        public string UniqueGuid;
        public string Nick;
        public int ExpiriencePoints;
        public string InstalledGameVersion;
    }

    private readonly HttpListener _listener = new HttpListener();
    private readonly List<Player> _players = new List<Player>();
    private int _nextId = 1;

    public static void Main(string[] args)
    {
        string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
        new LeaderboardServer(prefix);
        Console.WriteLine("Leaderboard server stand-in listening on " + prefix);
        Thread.Sleep(Timeout.Infinite);
    }

    public LeaderboardServer(string prefix)
    {
        _listener.Prefixes.Add(prefix);
        _listener.Start();
        new Thread(Listen) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        _listener.Close();
    }

    private void Listen()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            int status = 200;
            object reply;
            try
            {
                var request = JObject.Parse(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd());
                lock (_players)
                    reply = Answer(context.Request.Url.AbsolutePath, request);
                if (reply == null)
                    status = 404;
            }
            catch (Exception exception)
            {
                status = 400;
                reply = exception.Message;
            }
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            try
            {
                // Each reply closes its connection, so no client sends on one the server dropped.
                context.Response.KeepAlive = false;
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The connection or the listener closed meanwhile: the reply is dropped.
            }
        }
    }

    private object Answer(string path, JObject request)
    {
        string gameName = (string)request["GameName"];
        string uniqueGuid = (string)request["UniqueGuid"];
        if (path == "/SaveScore")
            Save(request, gameName, uniqueGuid);
        // Ranks are 1.. by experience, highest first; the earlier player wins a tie.
        var ranked = _players.Where(p => p.GameName == gameName).OrderByDescending(p => p.ExpiriencePoints).ThenBy(p => p.Id).ToList();
        int index = ranked.FindIndex(p => p.UniqueGuid == uniqueGuid);
        switch (path)
        {
            case "/SaveScore":
                var slots = new JObject();
                AddSlot(slots, "FirstPlayer", ranked, 0);
                AddSlot(slots, "SecondPlayer", ranked, 1);
                AddSlot(slots, "ThirdPlayer", ranked, 2);
                AddSlot(slots, "BeforePlayer", ranked, index - 1);
                AddSlot(slots, "CurrentPlayer", ranked, index);
                AddSlot(slots, "AfterPlayer", ranked, index + 1);
                return slots;
            case "/GetTopPlayers":
                return Rows(ranked, 0, (int)request["Amount"]);
            case "/GetSourandingsForPlayer":
                int amount = (int)request["Amount"];
                return index < 0 ? new JArray() : Rows(ranked, Math.Max(0, Math.Min(index - amount / 2, ranked.Count - amount)), amount);
            case "/DeleteAccount":
                return _players.RemoveAll(p => p.GameName == gameName && p.UniqueGuid == uniqueGuid) > 0;
        }
        return null;
    }

    private void Save(JObject request, string gameName, string uniqueGuid)
    {
        var player = _players.Find(p => p.GameName == gameName && p.UniqueGuid == uniqueGuid);
        if (player == null)
        {
            player = new Player { Id = _nextId++, GameName = gameName, UniqueGuid = uniqueGuid };
            _players.Add(player);
        }
        player.Nick = (string)request["Nick"];
        player.ExpiriencePoints = (int)request["ExpiriencePoints"];
        player.InstalledGameVersion = (string)request["InstalledGameVersion"];
    }

    private static void AddSlot(JObject slots, string slot, List<Player> ranked, int index)
    {
        if (index >= 0 && index < ranked.Count)
            slots[slot] = Row(ranked, index);
    }

    private static JArray Rows(List<Player> ranked, int start, int amount)
    {
        return new JArray(Enumerable.Range(start, Math.Max(0, Math.Min(amount, ranked.Count - start))).Select(i => Row(ranked, i)));
    }

    private static JObject Row(List<Player> ranked, int index)
    {
        var player = ranked[index];
        return new JObject
        {
            ["Id"] = player.Id,
            ["Nick"] = player.Nick,
            ["ExpiriencePoints"] = player.ExpiriencePoints,
            ["Ranking"] = index + 1,
            ["InstalledGameVersion"] = player.InstalledGameVersion
        };
    }
}
