/*
 * Base class for the scene tests. Its constructor clears the engine loop, PlayerPrefs and the
 * game-scene-started flag, routes level loads to Scenes.Build, collects log messages into Log and
 * points the leaderboard address at a loopback port. Tests drive the game by loading a scene and
 * stepping simulated time in 0.1-second ticks, or use RunUntil to wait in real time for replies
 * arriving over the network. A test may back the address with a LeaderboardServer or with a
 * fixed-reply HttpListener; Dispose stops either, unhooks the log and clears the engine again.
 * Parallel runs are disabled for the assembly because all of this state is static.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and empty PlayerPrefs, with the leaderboard address on
/// a free port where nothing listens until the test starts a server there.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private static readonly HttpClient Client = new HttpClient();
    private LeaderboardServer _server;
    private HttpListener _listener;
    protected readonly List<string> Log = new List<string>();

    protected SceneTest()
    {
        EngineLoop.Clear();
        PlayerPrefs.DeleteAll();
        SceneLoaded.GameSceneStarted = false;
        // Port 0 asks the OS for a free port; the probe is stopped at once so that a server
        // started later can bind the same port.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        Scenes.LevelScoresApiUrl = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
        port.Stop();
        EngineLoop.LevelLoaded = scene => Scenes.Build(scene);
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        if (_server != null)
            _server.Stop();
        if (_listener != null)
            _listener.Close();
        EngineLoop.Clear();
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        Log.Add(condition);
    }

    protected void StartServer()
    {
        _server = new LeaderboardServer(Scenes.LevelScoresApiUrl + "/");
    }

    /// <summary>
    /// A server that answers every request with the same body.
    /// </summary>
    protected void ReplyWith(string body)
    {
        _listener = new HttpListener();
        _listener.Prefixes.Add(Scenes.LevelScoresApiUrl + "/");
        _listener.Start();
        var listener = _listener;
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    // Closing the listener in Dispose makes GetContext throw, which ends this loop
                    // and the thread.
                    var context = listener.GetContext();
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }) { IsBackground = true }.Start();
    }

    protected static string Post(string path, string json)
    {
        var reply = Client.PostAsync(Scenes.LevelScoresApiUrl + path, new StringContent(json)).Result;
        return reply.Content.ReadAsStringAsync().Result;
    }

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        EngineLoop.Tick(0f);
        Frames(2);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Tick(0.1f);
    }

    protected static void Seconds(float seconds)
    {
        // Rounds to whole 0.1-second frames: 0.3 s is 3 frames and 2.1 s is 21.
        Frames((int)Math.Round(seconds * 10));
    }

    /// <summary>
    /// Runs frames in real time until the condition holds, for at most 15 seconds.
    /// </summary>
    protected static void RunUntil(Func<bool> condition)
    {
        for (int i = 0; i < 150 && !condition(); i++)
            EngineLoop.Run(0.1f);
        Assert.True(condition());
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return Scenes.Find<T>();
    }
}
