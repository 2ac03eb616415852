// The game's start, in Unity's place: registers and loads the scene "Game", then plays it on lines
// typed on standard input, `SECONDS H V MOUSE_X MOUSE_Y [throw] [click]`: the axes and the pointer
// are held for SECONDS at 60 frames a second; `throw` releases Fire1 and `click` clicks the pause
// button at the stretch's start. A status line follows each, then the console's new lines.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

SceneManager.AddScene("Game", GameScene.Build);
SceneManager.LoadScene("Game");
Engine.Frame();
int soundsShown = 0;
string shownLog = "";
Status();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float[] numbers = words.Take(5).Select(w => float.TryParse(w, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
    if (numbers.Length < 5 || numbers.Any(float.IsNaN))
    {
        Console.WriteLine("expected: SECONDS H V MOUSE_X MOUSE_Y [throw] [click]");
        continue;
    }
    Input.axes["Horizontal"] = numbers[1];
    Input.axes["Vertical"] = numbers[2];
    Input.mousePosition = new(numbers[3], numbers[4], 0);
    if (words.Contains("throw")) Input.buttonsUp.Add("Fire1");
    if (words.Contains("click")) EventSystem.Click(GameScene.PauseButton);
    for (int frame = 0; frame < Math.Round(numbers[0] * 60); frame++) Engine.Frame();
    Status();
}

void Status()
{
    AudioClip[] sounds = SFXManager.Instance.GetComponent<AudioSource>().played.Skip(soundsShown).ToArray();
    soundsShown += sounds.Length;
    Console.WriteLine($"{GameScene.TimerText.text} | dice {GameScene.Dice.NumberOfDice} | enemies left {GameScene.EnemiesLeftText.text}"
        + $" | duck {(Vector2)GameScene.Duck.position} health {GameScene.DuckHealth.Health} | music {GameScene.Music.time:F2}"
        + $" | sounds {string.Join(", ", sounds.GroupBy(s => s.name).Select(g => $"{g.Key} x{g.Count()}"))}");

    // The console keeps only its last 5000 characters, so after a cut the new part follows the end
    // of what was shown.
    string log = GameScene.ConsoleText.text, shownEnd = shownLog[^Math.Min(200, shownLog.Length)..];
    int newFrom = log.StartsWith(shownLog) ? shownLog.Length : Math.Max(log.IndexOf(shownEnd), 0) + shownEnd.Length;
    foreach (string entry in log[Math.Min(newFrom, log.Length)..].Split('\n').Where(l => l != "")) Console.WriteLine("  " + entry);
    shownLog = log;
}
