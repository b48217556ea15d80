using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void EachShotThatMeetsAnEnemyLeavesAHitEffectAndTheFifthDestroysIt()
    {
        Player player = Game.StartGame();
        player.inbincibleTime = float.MaxValue;
        GameObject enemy = Game.Enemy(new Vector3(5f, 0f, 0f), 0f);
        for (int hit = 1; hit <= 5; hit++)
        {
            // This is checked before every shot, so hits one to four leave no explosion.
            Assert.Empty(Game.All("Explosion"));
            // Each shot starts 1 unit behind the enemy on z and must be gone within 0.1 s, leaving
            // one hit effect and a Metal Impact count equal to the hits so far.
            GameObject shot = Game.Spawn(player.shotGameObject, new Vector3(5f, 0f, -1f));
            Game.Run(0.1f);
            Assert.DoesNotContain(shot, Engine.objects);
            Assert.Single(Game.All("HitEffect"));
            Assert.Equal(hit, Game.Played("Metal Impact"));
            Game.Run(0.5f);
            Assert.Empty(Game.All("HitEffect"));
        }
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.Single(Game.All("Explosion"));
        Assert.Equal("倒した数：1", Game.Find<GameSceneManager>().scoreText.text);
    }

    [Fact]
    public void TheGeneratorSpawnsEnemiesAtEachSpawnPoint()
    {
        Game.Load("GameScene");
        Object.Destroy(Game.Find<InitPlayer>().gameObject);
        var spawnPoints = new[] { new Vector3(0f, 0f, 10f), new Vector3(5f, 0f, 10f), new Vector3(-5f, 0f, 10f) };
        var seen = new HashSet<GameObject>();
        var used = new HashSet<Vector3>();
        // This runs for at most 6000 frames, 120 s at 0.02 s each, and stops early once all three
        // points are used.
        for (int frame = 0; frame < 6000 && used.Count < 3; frame++)
        {
            Engine.Frame();
            // Where(seen.Add) passes each enemy once, on the first frame it appears, because
            // HashSet.Add returns false for one already held.
            foreach (GameObject enemy in Game.All("Enemy").Where(seen.Add))
            {
                Assert.Contains(enemy.transform.position, spawnPoints);
                used.Add(enemy.transform.position);
            }
        }
        Assert.Equal(3, used.Count);
    }

    [Fact]
    public void AnEnemyFiresTwinShotsThreeTimes()
    {
        Game.StartGame().inbincibleTime = float.MaxValue;
        Game.Enemy(new Vector3(5f, 0f, 5f), 0f);
        GameObject[] twins = Fire("EnemyShot");
        Assert.Equal(new[] { 4.5f, 5.5f }, twins.Select(s => s.transform.position.x).OrderBy(x => x));
        Game.Run(0.7f);
        // Six plays make two per volley over the three volleys the test's name gives.
        Assert.Equal(6, Game.Played("Flamethrower"));
    }

    [Fact]
    public void AnEnemyShotHomesOnThePlayerAtACappedRateWhileItSeeksThenFliesStraight()
    {
        Player player = Game.StartGame();
        GameObject prefab = Game.Find<EnemyGenerator>().enemy.GetComponent<Enemy>().shotGameObject;
        GameObject shot = Game.Spawn(prefab, new Vector3(6f, 0f, 8f));
        EnemyShot enemyShot = shot.GetComponent<EnemyShot>();
        enemyShot.seekTime = 0.5f;
        Rigidbody body = shot.GetComponent<Rigidbody>();
        // Miss is the length of the cross product of two unit vectors, the heading and the
        // direction to the player. That is the sine of the angle between them: 0 when aimed
        // straight at the player, 1 when flying square to that line.
        float Miss() => Vector3.Cross(body.velocity / body.velocity.magnitude, (player.transform.position - body.position) / (player.transform.position - body.position).magnitude).magnitude;

        Game.Run(0.04f);
        Assert.Equal(1, Game.Played("Flamethrower"));
        Assert.Equal(enemyShot.maxAngularVelocitySpeed, body.angularVelocity.y);
        float missAtStart = Miss();
        Game.Run(0.4f);
        Assert.InRange(body.angularVelocity.y, 0.01f, enemyShot.maxAngularVelocitySpeed);
        Assert.True(Miss() < missAtStart / 2);

        // The Run spans now total 0.54 s, past the 0.5 s seekTime, so turning must have stopped
        // and the velocity must hold at shotSpeed to three decimals.
        Game.Run(0.1f);
        Vector3 velocity = body.velocity;
        Assert.Equal(Vector3.zero, body.angularVelocity);
        Game.Run(0.2f);
        Assert.Equal(velocity, body.velocity);
        Assert.Equal(enemyShot.shotSpeed, velocity.magnitude, 3);
    }

    [Fact]
    public void ARocketSpeedsUpTowardWhereThePlayerWasAtLaunchUpToItsMaximumAcceleration()
    {
        Player player = Game.StartGame();
        player.inbincibleTime = float.MaxValue;
        GameObject enemy = Game.Enemy(new Vector3(6f, 0f, 5f), 0f);
        Rigidbody rocket = Fire("EnemyRocket")[0].GetComponent<Rigidbody>();
        Vector3 toPlayer = player.transform.position - enemy.transform.position;

        float speed = 0f;
        for (int frame = 1; frame <= 15; frame++)
        {
            Game.Run(0.02f);
            EnemyRocket enemyRocket = rocket.GetComponent<EnemyRocket>();
            // The speed gain in frame n is min(n × acceralate, maxAcc) × 0.02. The acceleration
            // grows by acceralate each frame until it reaches maxAcc.
            Assert.Equal(System.Math.Min(frame * enemyRocket.acceralate, enemyRocket.maxAcc) * Time.deltaTime, rocket.velocity.magnitude - speed, 4);
            // toPlayer is taken once, right after Fire, and every frame the unit velocity must
            // match it within Vector3's 1e-5 tolerance.
            Assert.Equal(toPlayer / toPlayer.magnitude, rocket.velocity / rocket.velocity.magnitude);
            speed = rocket.velocity.magnitude;
        }
        Assert.Equal(1, Game.Played("Rocket Launcher"));
    }

    [Fact]
    public void ShotsRocketsAndEnemiesThatLeaveTheFieldAreRemoved()
    {
        Player player = Game.StartGame();
        Enemy prefab = Game.Find<EnemyGenerator>().enemy.GetComponent<Enemy>();
        var leaving = new[]
        {
            Game.Spawn(player.shotGameObject, new Vector3(3f, 0f, 14f)),
            Game.Spawn(prefab.shotGameObject, new Vector3(-3f, 0f, -14f)),
            Game.Spawn(prefab.shotRocket, new Vector3(6f, 0f, -14.9f)),
            Game.Enemy(new Vector3(-6f, 0f, -14.5f), 5f),
        };
        Game.Run(0.1f);
        // Skip(2) leaves the rocket and the enemy, which must still be present after 0.1 s; all
        // four must be gone after 1.0 s in all.
        Assert.All(leaving.Skip(2), go => Assert.Contains(go, Engine.objects));
        Game.Run(0.9f);
        Assert.All(leaving, go => Assert.DoesNotContain(go, Engine.objects));
    }

    // Runs until an enemy has fired what is named (it fires at a 1 in 100 chance a frame), and returns that.
    static GameObject[] Fire(string name)
    {
        for (int frame = 0; frame < 6000; frame++)
        {
            Engine.Frame();
            GameObject[] fired = Game.All(name);
            if (fired.Length > 0)
            {
                return fired;
            }
        }
        throw new Xunit.Sdk.XunitException("The enemy fired nothing");
    }
}
