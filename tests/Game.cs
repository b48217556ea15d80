/*
 * Helpers that load a scene, advance the engine frame by frame, find objects and count played
 * sounds for the test classes. Load comes first: it registers scenes, zeroes both axes, loads the
 * scene, runs one frame, and only then points console output at a fresh buffer, which Played
 * searches for lines of the form Sound: name.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the stand-in as the host program does, through the scenes that example/ builds.
static class Game
{
    static StringWriter s_Output;

    public static void Load(string sceneName)
    {
        Scenes.Register();
        Input.SetAxisRaw("Horizontal", 0f);
        Input.SetAxisRaw("Vertical", 0f);
        SceneManager.LoadScene(sceneName);
        Engine.Frame();
        // The buffer is made after the first frame, so sounds from the scene's start are not
        // counted.
        s_Output = new StringWriter();
        System.Console.SetOut(s_Output);
    }

    // GameScene with no enemies spawning, once the Player has entered.
    public static Player StartGame()
    {
        Load("GameScene");
        Find<EnemyGenerator>().stateTime = float.MaxValue;
        Run(1.1f);
        return Find<Player>();
    }

    public static GameObject Enemy(Vector3 position, float speed)
    {
        GameObject enemy = Spawn(Find<EnemyGenerator>().enemy, position);
        enemy.GetComponent<Enemy>().enemySpeed = speed;
        return enemy;
    }

    public static GameObject Spawn(GameObject prefab, Vector3 position)
    {
        return Object.Instantiate(prefab, position, default(Quaternion));
    }

    public static void Run(float seconds)
    {
        // At 0.02 s a frame, rounding turns 0.5 s into 25 frames even if the quotient comes out as
        // 24.99.
        for (int i = 0; i < System.Math.Round(seconds / Time.deltaTime); i++)
        {
            Engine.Frame();
        }
    }

    public static T Find<T>()
    {
        return (T)(object)Object.FindObjectOfType(typeof(T));
    }

    public static GameObject[] All(string name)
    {
        return Engine.objects.Where(go => go.name == name).ToArray();
    }

    public static int Played(string clipName)
    {
        return Regex.Matches(s_Output.ToString(), "^Sound: " + clipName + "$", RegexOptions.Multiline).Count;
    }
}
