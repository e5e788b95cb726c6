// The example host: it does Unity's part for the scripts. It creates the scenes' objects as Unity would
// load them, drives the stand-in's frame loop and hands in what the player and the physics engine would.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// References to the objects MakeLevel builds, so the host and the tests can reach each one after
/// the level is set up.
/// </summary>
public class Level
{
    public GameObject status, hud, scoreText, duck, hurtbox, bullet, enemy, spawner, coin, bread, boost, exit, boundary;
}

public static class Program
{
    /// <summary>
    /// Set by MakeLevel and read by Run, so MakeLevel must run before the first Run.
    /// </summary>
    static Level level;

    static GameObject Make(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    // build index 1, as Unity would load it from the scene file
    public static Level MakeLevel()
    {
        var l = new Level();
        l.status = Make("Game Status");
        l.status.AddComponent<GameStatus>().playerHealth = 10;

        l.hud = Make("HUD");
        var bar = l.hud.AddComponent<HealthBar>();
        bar.ImgHealthBar = l.hud.AddComponent<Image>();
        bar.wellPortrait = Make("Well Portrait");
        bar.hurtPortrait = Make("Hurt Portrait");
        // max matches playerHealth, so the bar reads health over 10: after an enemy's 3 damage it
        // reads 7/10 = 0.7.
        bar.max = 10;

        l.scoreText = Make("Score");
        l.scoreText.AddComponent<Text>();
        l.scoreText.AddComponent<DataUpdater>();

        // The duck's own collider is what pickups and the exit react to; enemies react only to the
        // separate hurtbox's collider (see the tests on each).
        l.duck = Make("Ducky01 1", "Player");
        l.duck.AddComponent<Rigidbody>();
        l.duck.AddComponent<Collider>();
        var player = l.duck.AddComponent<PlayerController>();
        player.speed = 5;
        player.gun = l.duck.AddComponent<GunController>();
        player.gun.shotSpeed = 20;
        player.gun.timeBetweenShots = 0.25f;
        // The fire point is the duck's own transform, so bullets start at the duck's position.
        player.gun.firePoint = l.duck.transform;
        l.hurtbox = Make("Hurtbox", "Hurtbox");
        l.hurtbox.AddComponent<Collider>();

        var camera = Make("Main Camera");
        camera.transform.position = new Vector3(0, 14, 0);
        // Pitching 90° turns the camera's forward (0, 0, 1) into (0, -1, 0), so it looks straight
        // down from 14 units up; screen right maps to +x and screen up to +z.
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScript>().target = l.duck;

        // prefabs are kept out of the scene, inactive
        l.bullet = Make("Bullet", "bullet");
        // The gun holds the prefab's component. Clones share its hurtsound reference, so any
        // bullet's hit plays this one AudioSource.
        var bullet = player.gun.bullet = l.bullet.AddComponent<BulletController>();
        bullet.speed = 20;
        bullet.lifeTime = 2;
        bullet.damage = 1;
        bullet.hurtsound = Make("Hurt Sound").AddComponent<AudioSource>();
        // Inactive objects are skipped by the frame loop and by FindObjectsOfType, so the prefab
        // itself never updates or gets counted.
        l.bullet.SetActive(false);

        l.enemy = Make("Enemy", "enemy");
        l.enemy.AddComponent<Rigidbody>();
        l.enemy.AddComponent<Collider>();
        l.enemy.AddComponent<EnemyController>().speed = 3;
        var health = l.enemy.AddComponent<EnemyHealthManager>();
        // Two bullets of damage 1 bring this to 0.
        health.health = 2;
        health.killScore = 10;
        l.enemy.AddComponent<HurtPlayer>().damage = 3;
        l.enemy.SetActive(false);

        l.spawner = Make("Spawner");
        // The spawner spawns at its own transform, so enemies appear at (12, 0, 0).
        l.spawner.transform.position = new Vector3(12, 0, 0);
        var spawner = l.spawner.AddComponent<Spawner>();
        spawner.spawnTime = 3;
        spawner.enemy = l.enemy;
        spawner.spawnPoint = l.spawner.transform;

        l.coin = Make("Coin");
        l.coin.AddComponent<Coin>().addedScore = 5;
        l.bread = Make("Bread");
        l.bread.AddComponent<HealingBread>().healing = 5;
        l.boost = Make("Speed Boost");
        l.boost.AddComponent<SpeedBoost>().powerupLength = 10;
        l.exit = Make("Exit");
        l.exit.AddComponent<ExitScript>();
        l.boundary = Make("Boundary");
        l.boundary.AddComponent<DestroyByBoundary>();
        return level = l;
    }

    static void Run(float seconds, Func<string> what)
    {
        // The steps are 0.1 s each, so 2.5 s gives 25 steps and 0.1 s gives 1.
        for (int i = 0; i < Math.Round(seconds * 10); i++)
            Loop.Step(0.1f);
        var status = level.status.GetComponent<GameStatus>();
        // The label is built only after the steps, so it reports the state they left.
        Console.WriteLine($"{what(),-52} | {level.scoreText.GetComponent<Text>().text} | health {status.curHealth}, bar {level.hud.GetComponent<Image>().fillAmount:0.0} | scene {SceneManager.GetActiveScene().buildIndex}");
    }

    static void Main()
    {
        Make("Main Menu").AddComponent<MainMenuButtons>().PlayGame();
        Console.WriteLine($"menu: Play pressed, scene {SceneManager.GetActiveScene().buildIndex}");
        var l = MakeLevel();
        var duck = l.duck.transform;
        var player = l.duck.GetComponent<PlayerController>();
        var touch = l.duck.GetComponent<Collider>();
        // The first step sends Start to every live behaviour before any Update.
        Run(0.1f, () => "level loaded");

        // The axis stays at 1 until the host changes it. At speed 5 for 1 s, the duck ends near x
        // = 5.
        Input.axes["Horizontal"] = 1;
        Run(1, () => $"walks with Horizontal held: duck at {duck.position}");
        Input.axes["Horizontal"] = 0;

        // The pointer is 300 px right of the 800×600 screen's centre at mid height. Through the
        // downward camera this points along +x.
        Input.mousePosition = new Vector3(700, 300, 0);
        Input.mouse[0] = true;
        Run(2.5f, () => $"aims right, fires: facing {duck.forward}, {Object.FindObjectsOfType<BulletController>().Length} bullets");
        Input.mouse[0] = false;
        // By now 3.6 s have passed, past the spawner's 3 s, so one enemy exists.
        var enemy = Object.FindObjectOfType<EnemyController>();
        Run(0.5f, () => $"an enemy spawned at the spawner, chases: at {enemy.transform.position}");

        // The slice needs at least two live bullets.
        foreach (var bullet in Object.FindObjectsOfType<BulletController>()[..2])
            bullet.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = enemy.gameObject });
        // Through the overloaded ==, a destroyed enemy compares equal to null.
        Run(0.2f, () => $"two bullets hit it: enemy gone {enemy == null}, hurt sound {l.bullet.GetComponent<BulletController>().hurtsound.isPlaying}");

        // Time reaches 6.8 s, past the second spawn at 6 s.
        Run(2.5f, () => "the next enemy spawns");
        Object.FindObjectOfType<EnemyController>().gameObject.SendMessage("OnTriggerEnter", l.hurtbox.GetComponent<Collider>());
        Run(0.1f, () => "it touches the hurtbox");

        // Health goes from 7 up by 5, capped at 10. The coin then adds 5 to the kill's 10, and the
        // boost doubles speed from 5 to 10.
        l.bread.SendMessage("OnTriggerEnter", touch);
        Run(0.1f, () => "takes the bread");
        l.coin.SendMessage("OnTriggerEnter", touch);
        Run(0.1f, () => "takes the coin");
        l.boost.SendMessage("OnTriggerEnter", touch);
        Run(0.1f, () => $"takes the speed boost: speed {player.speed}");
        Run(10, () => $"10 s later: speed {player.speed}");

        l.exit.SendMessage("OnTriggerEnter", touch);
        Run(0.1f, () => "walks through the exit");
    }
}
