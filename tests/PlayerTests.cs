/*
 * Tests the player in GameScene with enemy spawning held off: the InitPlayer's glide and handover
 * to the Player, movement and banking, the Fire3 volley, and lives lost to shots and enemies. Each
 * change is checked just before and just after its expected time, so the pair of checks bounds
 * when it must happen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// The colour shown while gliding in and during invincibility; s_Own is the colour afterwards.
    /// </summary>
    static readonly Color s_Tint = new Color(0.5f, 0.5f, 1f, 1f);
    static readonly Color s_Own = new Color(1f, 1f, 1f, 1f);

    [Fact]
    public void TheInitPlayerGlidesInTintedAndBecomesThePlayerWhoTakesItsColourBackAfterInvincibility()
    {
        Game.Load("GameScene");
        Game.Find<EnemyGenerator>().stateTime = float.MaxValue;
        // A body moves from the frame after its script sets its velocity: 24 of these 25 frames.
        Game.Run(0.5f);
        InitPlayer initPlayer = Game.Find<InitPlayer>();
        // From z = -12, 24 moving frames of 0.02 s give -12 + 0.48 × playerSpeed.
        Assert.Equal(-12f + 0.48f * initPlayer.playerSpeed, initPlayer.transform.position.z, 3);
        Assert.Equal(s_Tint, initPlayer.GetComponent<Renderer>().material.color);
        Assert.Null(Game.Find<Player>());

        // At 1.06 s the InitPlayer is gone and the Player stands at -12 + playerSpeed, where one
        // second of movement ends.
        Game.Run(0.56f);
        Assert.Null(Game.Find<InitPlayer>());
        Player player = Game.Find<Player>();
        Assert.Equal(-12f + 1f * initPlayer.playerSpeed, player.transform.position.z, 3);
        // The Player is still tinted 0.9 s later and has its own colour 0.2 s after that, so
        // invincibility ends in that window.
        Game.Run(0.9f);
        Assert.Equal(s_Tint, player.GetComponent<Renderer>().material.color);
        Game.Run(0.2f);
        Assert.Equal(s_Own, player.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void TheAxesMoveAndBankThePlayerWithinTheField()
    {
        Player player = Game.StartGame();
        Vector3 start = player.transform.position;
        Input.SetAxisRaw("Horizontal", 1f);
        Game.Run(0.5f);
        Assert.Equal(start.x + 0.48f * player.playerSpeed, player.transform.position.x, 3);
        // Holding Horizontal at 1 banks the Player by -30 degrees about z.
        Assert.Equal(new Vector3(0f, 0f, -30f), player.transform.eulerAngles);

        // Three more seconds push it to the right edge, where x is held at exactly half
        // battleFiledWidth.
        Game.Run(3f);
        Input.SetAxisRaw("Horizontal", 0f);
        Input.SetAxisRaw("Vertical", 1f);
        Game.Run(0.5f);
        Assert.Equal(player.battleFiledWidth / 2, player.transform.position.x);
        Assert.Equal(start.z + 0.48f * player.playerSpeed, player.transform.position.z, 3);
        Assert.Equal(Vector3.zero, player.transform.eulerAngles);
        Game.Run(4f);
        Assert.Equal(player.battleFiledHeight / 2, player.transform.position.z);
    }

    [Fact]
    public void Fire3ShootsAVolleyOfSixteenShotsInFourSpreadingWaves()
    {
        Game.StartGame();
        Input.PressButton("Fire3");
        Game.Run(0.02f);
        Assert.Equal(4, Game.All("PlayerShot").Length);
        Game.Run(0.18f);
        Input.PressButton("Fire3");
        Game.Run(0.2f);

        GameObject[] shots = Game.All("PlayerShot");
        Assert.Equal(16, shots.Length);
        Assert.Equal(16, Game.Played("Blaster"));
        // Each shot plays Blaster once. Eight shots fly straight at 15 along z, and each angled
        // one keeps speed 15 along its yaw: 30 degrees gives (7.5, 0, 12.99).
        Vector3[] velocities = shots.Select(s => s.GetComponent<Rigidbody>().velocity).ToArray();
        Assert.Equal(8, velocities.Count(v => v == new Vector3(0f, 0f, 15f)));
        foreach (GameObject shot in shots.Where(s => s.transform.eulerAngles.y != 0f))
        {
            float yaw = shot.transform.eulerAngles.y * Mathf.PI / 180f;
            Assert.Equal(new Vector3(15f * Mathf.Sin(yaw), 0f, 15f * Mathf.Cos(yaw)), shot.GetComponent<Rigidbody>().velocity);
        }
        Assert.Equal(new[] { -40f, -30f, -20f, -10f, 10f, 20f, 30f, 40f }, shots.Select(s => s.transform.eulerAngles.y).Where(y => y != 0f).OrderBy(y => y));
    }

    [Fact]
    public void AnEnemyShotOrEnemyMeetingThePlayerAfterInvincibilityTakesALifeAndThePlayerRespawns()
    {
        Player player = Game.StartGame();
        GameSceneManager manager = Game.Find<GameSceneManager>();
        Enemy enemyPrefab = Game.Find<EnemyGenerator>().enemy.GetComponent<Enemy>();
        // A shot 0.5 ahead during invincibility is used up harmlessly: the same Player remains and
        // life stays at 3.
        Game.Spawn(enemyPrefab.shotGameObject, player.transform.position + new Vector3(0f, 0f, 0.5f));
        Game.Run(0.1f);
        Assert.Same(player, Game.Find<Player>());
        Assert.Empty(Game.All("EnemyShot"));
        Assert.Equal("ライフ：3", manager.lifeText.text);

        // After invincibility the same hit destroys the Player, leaves one Explosion and drops
        // life to 2.
        Game.Run(1f);
        Game.Spawn(enemyPrefab.shotGameObject, player.transform.position + new Vector3(0f, 0f, 0.5f));
        Game.Run(0.04f);
        Assert.Null(Game.Find<Player>());
        Assert.Single(Game.All("Explosion"));
        Assert.Equal("ライフ：2", manager.lifeText.text);
        // The new InitPlayer appears between 0.94 and 1.04 s after the hit.
        Game.Run(0.9f);
        Assert.Null(Game.Find<InitPlayer>());
        Game.Run(0.1f);
        Assert.NotNull(Game.Find<InitPlayer>());

        // By this point the respawned Player is no longer invincible, so an enemy with speed 0
        // placed on it takes the next life.
        Game.Run(2.1f);
        player = Game.Find<Player>();
        Game.Enemy(player.transform.position, 0f);
        Game.Run(0.04f);
        Assert.Null(Game.Find<Player>());
        Assert.Equal("ライフ：1", manager.lifeText.text);
    }
}
