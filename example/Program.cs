using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads a scene, runs its frames, presses the buttons named on the command
/// line and prints the scene's active texts after each step.
/// usage: SCENE [Type.Method ...], SCENE being Menu or Game_Forest
/// </summary>
public static class Program
{
    private const float StepSeconds = 6f;
    private const float LongestRound = 120f;
    private static bool _sceneHeld;

    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- Menu|Game_Forest [Type.Method ...]");
            return 1;
        }
        Scenes.LevelScoresApiUrl = Environment.GetEnvironmentVariable("LEVEL_SCORES_API_URL") ?? Scenes.LevelScoresApiUrl;
        EngineLoop.LevelLoaded = scene =>
        {
            Console.WriteLine("=== Scene " + scene);
            _sceneHeld = Scenes.Build(scene);
        };
        Application.LoadLevel(args[0]);
        EngineLoop.Tick(0f);
        if (!RunStep("start"))
            return 0;
        foreach (var press in args.Skip(1))
        {
            string[] parts = press.Split('.');
            var component = Resources.FindObjectsOfTypeAll<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == parts[0]);
            if (component == null)
            {
                Console.WriteLine(press + ": no " + parts[0] + " in this scene");
                return 1;
            }
            component.GetType().GetMethod(parts[1]).Invoke(component, null);
            if (!RunStep(press))
                return 0;
        }
        return 0;
    }

    /// <summary>
    /// Runs some seconds of frames, a game scene until its round ends, following each LoadLevel.
    /// False once a scene that is not here was loaded.
    /// </summary>
    private static bool RunStep(string step)
    {
        string scene = Application.loadedLevelName;
        for (float elapsed = 0; elapsed < (scene.StartsWith("Game_") ? LongestRound : StepSeconds); elapsed += 0.5f)
        {
            EngineLoop.Run(0.5f);
            var player = Scenes.Find<FPSPlayer>();
            var zombie = Scenes.Find<AIControler>();
            if (player != null && zombie != null)
                Console.WriteLine("player hit points " + player.hitPoints + ", zombie " + zombie.transform.position + ", player " + player.transform.position);
            if (!_sceneHeld)
            {
                Console.WriteLine("Scene " + Application.loadedLevelName + " is not in this build: stopping.");
                return false;
            }
            if (Application.loadedLevelName != scene)
            {
                scene = Application.loadedLevelName;
                elapsed = 0;
            }
        }
        Console.WriteLine("--- " + scene + " after " + step);
        foreach (var text in Resources.FindObjectsOfTypeAll<Text>().Where(t => t.IsActive() && t.text != string.Empty))
            Console.WriteLine(PathOf(text.transform) + ": " + text.text);
        return true;
    }

    private static string PathOf(Transform transform)
    {
        return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }
}
