/*
 * Registers the scene builders, asks for the title, then loops forever. Each pass turns pending
 * keys into axis and button state, runs one Engine.Frame and sleeps until that frame's slot ends.
 * Register must come before LoadScene, because LoadScene only records the name. The title is then
 * built by its registered builder at the end of the first Engine.Frame.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host: loads the title, runs 50 frames a second, feeds the keyboard in and prints the scene once a second.
static class Program
{
    // A terminal sends no key-up: a key counts as held this long after each press or repeat.
    const double k_HoldTime = 0.5;

    static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("TitleScene");
        var clock = Stopwatch.StartNew();
        // These are deadlines on the clock. Pressing Left at 3.0 s holds horizontal at -1 until
        // 3.5 s, and each key repeat pushes the deadline on.
        double horizontalUntil = 0, verticalUntil = 0;
        float horizontal = 0f, vertical = 0f;
        for (long frame = 1; ; frame++)
        {
            double now = clock.Elapsed.TotalSeconds;
            while (Console.KeyAvailable)
            {
                switch (Console.ReadKey(true).Key)
                {
                    case ConsoleKey.LeftArrow: case ConsoleKey.A: horizontal = -1f; horizontalUntil = now + k_HoldTime; break;
                    case ConsoleKey.RightArrow: case ConsoleKey.D: horizontal = 1f; horizontalUntil = now + k_HoldTime; break;
                    case ConsoleKey.UpArrow: case ConsoleKey.W: vertical = 1f; verticalUntil = now + k_HoldTime; break;
                    case ConsoleKey.DownArrow: case ConsoleKey.S: vertical = -1f; verticalUntil = now + k_HoldTime; break;
                    // Presses go into a set that the engine clears at the end of each frame, so
                    // several Space presses read in one pass count as one.
                    case ConsoleKey.Spacebar: Input.PressButton("Fire3"); break;
                }
            }
            Input.SetAxisRaw("Horizontal", now < horizontalUntil ? horizontal : 0f);
            Input.SetAxisRaw("Vertical", now < verticalUntil ? vertical : 0f);
            Engine.Frame();
            if (frame % 50 == 0)
            {
                Console.WriteLine(string.Join("  ", Engine.objects.Select(Describe)));
            }
            // Frame n should end at n × 0.02 s. At frame 100 the target is 2.0 s, so with 1.97 s
            // elapsed it sleeps 0.03 s. When behind, it skips the sleep and frames run back to
            // back.
            double wait = frame * Time.deltaTime - clock.Elapsed.TotalSeconds;
            if (wait > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
        }
    }

    static string Describe(GameObject go)
    {
        Text text = go.GetComponent<Text>();
        Vector3 position = go.transform.position;
        // Text objects show only their text; other objects show their name with x and z to one
        // decimal, leaving y out.
        return text != null ? text.text : $"{go.name} ({position.x:0.0}, {position.z:0.0})";
    }
}
