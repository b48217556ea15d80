using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the stand-in as the host program does, through the scenes that example/ builds.
static class Game
{
    public static StringWriter output;

    public static void Load(string sceneName)
    {
        Scenes.Register();
        Input.SetAxisRaw("Horizontal", 0f);
        Input.SetAxisRaw("Vertical", 0f);
        SceneManager.LoadScene(sceneName);
        Engine.Frame();
        output = new StringWriter();
        System.Console.SetOut(output);
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds / Time.deltaTime); i++)
        {
            Engine.Frame();
        }
    }

    public static T Find<T>()
    {
        return Engine.objects.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public static GameObject[] All(string name)
    {
        return Engine.objects.Where(go => go.name == name).ToArray();
    }
}
