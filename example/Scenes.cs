/*
 * Builds each scene's objects in code whenever the engine loads that scene: Register hands each
 * builder to Engine.AddScene through Add, which prints a header first. BuildGame makes templates
 * with Engine.Prefab, which stay out of the running scene, and wires them to each other through
 * public fields. The only objects it brings live are the managers, texts, generator, battle field
 * and one copy of the InitPlayer template. Instantiate copies public fields as they are, so every
 * copy of a template points at the same shot, effect and explosion templates.
 */
using UnityEngine;
using UnityEngine.UI;

// What the game's scenes and prefabs would hold, built in code.
public static class Scenes
{
    public static void Register()
    {
        Add("TitleScene", BuildTitle);
        Add("GameScene", BuildGame);
        Add("GameOver", BuildGameOver);
    }

    static void Add(string sceneName, System.Action build)
    {
        Engine.AddScene(sceneName, () =>
        {
            System.Console.WriteLine("== " + sceneName + " ==");
            build();
        });
    }

    static void BuildTitle()
    {
        var title = new GameObject("Title");
        title.AddComponent<Confirm_Cancel>();
        title.AddComponent<TitleManager>();
    }

    static void BuildGame()
    {
        GameObject explosion = Engine.Prefab("Explosion");
        explosion.AddComponent<Explosion>();

        GameObject hitEffect = Engine.Prefab("HitEffect");
        hitEffect.AddComponent<Metal_Impact>();
        hitEffect.AddComponent<HitEffect>();

        GameObject playerShot = Body("PlayerShot", "PlayerShot");
        Box(playerShot, 0.2f);
        playerShot.AddComponent<Blaster>();
        playerShot.AddComponent<PlayerShot>().hitEffect = hitEffect;

        GameObject player = Body("Player", "Player");
        player.AddComponent<Renderer>();
        Box(player, 1f);
        Player playerScript = player.AddComponent<Player>();
        playerScript.shotGameObject = playerShot;
        playerScript.explosion = explosion;

        GameObject initPlayer = Engine.Prefab("InitPlayer");
        initPlayer.transform.position = new Vector3(0f, 0f, -12f);
        initPlayer.AddComponent<Rigidbody>();
        initPlayer.AddComponent<Renderer>();
        initPlayer.AddComponent<InitPlayer>().playerObject = player;

        GameObject enemyShot = Body("EnemyShot", "EnemyShot");
        Box(enemyShot, 0.3f);
        enemyShot.AddComponent<Flamethrower>();
        enemyShot.AddComponent<EnemyShot>();

        GameObject enemyRocket = Body("EnemyRocket", "EnemyShot");
        Box(enemyRocket, 0.4f);
        enemyRocket.AddComponent<Rocket_Launcher>();
        enemyRocket.AddComponent<EnemyRocket>();

        GameObject enemy = Body("Enemy", "Enemy");
        Box(enemy, 1f);
        Enemy enemyScript = enemy.AddComponent<Enemy>();
        enemyScript.shotGameObject = enemyShot;
        enemyScript.shotRocket = enemyRocket;
        enemyScript.explosion = explosion;

        // new GameObject is live at once, so GameSceneManager's Awake runs inside AddComponent,
        // before the texts and initPlayerObject below are set. They are in place by its Start,
        // which comes at the next Engine.Frame.
        var manager = new GameObject("GameSceneManager").AddComponent<GameSceneManager>();
        manager.scoreText = new GameObject("Score").AddComponent<Text>();
        manager.lifeText = new GameObject("Life").AddComponent<Text>();
        manager.initPlayerObject = initPlayer;

        var time = new GameObject("Time");
        time.AddComponent<Text>();
        time.AddComponent<TimeCounter>();

        new GameObject("EnemyGenerator").AddComponent<EnemyGenerator>().enemy = enemy;

        var battleField = new GameObject("BattleField");
        // Its box spans -15 to 15 on each axis around the origin. A 0.2 shot at z = 15 still
        // overlaps it, since their reach is (30 + 0.2) / 2 = 15.1.
        battleField.tag = "BattleField";
        Box(battleField, 30f);

        // Only this copy goes live; the InitPlayer template stays out of the scene, and the copy
        // takes its position (0, 0, -12).
        Object.Instantiate(initPlayer);
    }

    static void BuildGameOver()
    {
        var manager = new GameObject("GameOverManager").AddComponent<GameOverManager>();
        manager.scoreText = new GameObject("Score").AddComponent<Text>();
    }

    // A prefab with its tag and a Rigidbody.
    static GameObject Body(string name, string tag)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<Rigidbody>();
        return prefab;
    }

    static void Box(GameObject go, float size)
    {
        // Every box is a trigger, and the engine reports overlaps of any pair that has at least
        // one trigger. So any two boxes that meet, shots included, get OnTriggerEnter.
        Collider box = go.AddComponent<Collider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = true;
    }
}
