/*
 * Runs the game the same way in each test: Game rebuilds the scene from a reset engine with a
 * fixed random seed and an emptied console log, For advances whole frames at 60 per second, and
 * the properties read the console text and played sounds.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene afresh and plays it, as the example does.
static class Play
{
    public static void Game()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        typeof(ConsoleOutput).GetField("fullLog", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
        SceneManager.AddScene("Game", GameScene.Build);
        SceneManager.LoadScene("Game");
        Engine.Frame();
    }

    public static void For(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
    }

    public static string Log => GameScene.ConsoleText.text;

    /// <summary>
    /// Split returns one more piece than there are matches, so two matches give three pieces and a
    /// count of 2.
    /// </summary>
    public static int Count(string part) => Log.Split(part).Length - 1;

    public static string[] Sounds => SFXManager.Instance.GetComponent<AudioSource>().played.Select(c => c.name).ToArray();
}
