// Stand-in for the Unity engine: Time, Debug, Application, Cursor, PlayerPrefs (in memory) and WWW (real HTTP POST).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(Convert.ToString(message), string.Empty, LogType.Log);
        }

        public static void LogException(Exception exception)
        {
            Write(exception.Message, exception.StackTrace, LogType.Exception);
        }

        private static void Write(string condition, string stackTrace, LogType type)
        {
            Console.Error.WriteLine(type == LogType.Log ? condition : type + ": " + condition + Environment.NewLine + stackTrace);
            Application.RaiseLogMessage(condition, stackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string loadedLevelName = string.Empty;

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            if (logMessageReceived != null)
                logMessageReceived(condition, stackTrace, type);
        }

        /// <summary>The scene is cleared at the end of the current frame; the host then builds the named scene.</summary>
        public static void LoadLevel(string name)
        {
            EngineLoop.PendingLevel = name;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Cursor
    {
        public static bool visible;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, string.Empty); }

        private static T Get<T>(string key, T missing)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : missing;
        }
    }

    /// <summary>A POST sent at once through HttpClient; isDone turns true when the reply or the failure is in.</summary>
    public class WWW
    {
        private static readonly HttpClient Client = new HttpClient();

        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            text = string.Empty;
            Task.Run(() => Send(url, postData, headers));
        }

        private async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                var content = new ByteArrayContent(postData);
                foreach (var header in headers)
                    content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                var response = await Client.PostAsync(url, content);
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception exception)
            {
                error = exception.Message;
            }
            isDone = true;
        }
    }
}
