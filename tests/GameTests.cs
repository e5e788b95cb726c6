using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Level l;

    // the engine's state is static: each test starts from an empty world, in the level's first frame
    public GameTests()
    {
        Loop.Clear();
        // Loop.Clear left the index at 0, and the level belongs to build index 1.
        SceneManager.LoadScene(1);
        l = Program.MakeLevel();
        Run(0.125f);
    }

    static void Run(float seconds)
    {
        // 0.125 is exact in binary, so the step count is exact: 2.875 s is 23 frames. A length
        // that is not a multiple rounds up to the next whole frame.
        for (float t = 0; t < seconds; t += 0.125f)
            Loop.Step(0.125f);
    }

    GameStatus Status => l.status.GetComponent<GameStatus>();
    Collider Duck => l.duck.GetComponent<Collider>();
    Collider Hurtbox => l.hurtbox.GetComponent<Collider>();
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    GameObject Enemy(float x = 0)
    {
        var enemy = Object.Instantiate(l.enemy, new Vector3(x, 0, 0), Quaternion.identity);
        Run(0.125f);
        return enemy;
    }

    [Fact]
    public void MenuButtonsLoadScenesAndQuit()
    {
        var menu = new GameObject("Menu").AddComponent<MainMenuButtons>();
        menu.PlayGame();
        Assert.Equal(1, Scene);
        menu.ViewCredits();
        Assert.Equal(5, Scene);
        menu.MainMenu();
        Assert.Equal(0, Scene);
        menu.QuitGame();
        Assert.True(Application.quit);
    }

    [Fact]
    public void DuckMovesWithTheAxes()
    {
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = -1;
        Run(1);
        // Speed 5 times the axes (1, -1) gives velocity (5, 0, -5). Eight frames of 0.125 s move
        // the duck by exactly that.
        Assert.Equal(new Vector3(5, 0, -5), l.duck.GetComponent<Rigidbody>().velocity);
        Assert.Equal(new Vector3(5, 0, -5), l.duck.transform.position);
    }

    [Fact]
    public void DuckTurnsTowardTheMouse()
    {
        // The pointer is 100 px left of centre and 100 px above it. Through the downward camera
        // the ray is (-a, -1, a), so the duck faces (-0.707, 0, 0.707).
        Input.mousePosition = new Vector3(300, 400, 0);
        Run(0.125f);
        Assert.Equal(-0.707f, l.duck.transform.forward.x, 3);
        Assert.Equal(0.707f, l.duck.transform.forward.z, 3);
    }

    [Fact]
    public void HoldingTheButtonFiresEveryTimeBetweenShots()
    {
        Input.mouse[0] = true;
        Run(0.125f);
        var first = Object.FindObjectOfType<BulletController>();
        Assert.Equal(20, first.speed);
        Assert.Equal(l.duck.transform.position, first.transform.position);
        Run(0.875f);
        // Over 1 s at 0.25 s between shots, 4 bullets are fired. None has reached its 2 s lifetime
        // yet, so after release the count stays at 4.
        Assert.Equal(4, Object.FindObjectsOfType<BulletController>().Length);
        Input.mouse[0] = false;
        Run(0.5f);
        Assert.Equal(4, Object.FindObjectsOfType<BulletController>().Length);
        // pressed again, it fires at once
        Input.mouse[0] = true;
        Run(0.125f);
        Assert.Equal(5, Object.FindObjectsOfType<BulletController>().Length);
    }

    [Fact]
    public void BulletFliesForwardUntilItsLifeTimeAndHurtsOnlyEnemies()
    {
        var prefab = l.bullet.GetComponent<BulletController>();
        // A 90° yaw turns forward to +x, so at 20 units/s the bullet is at x = 20 after 1 s and
        // gone at its 2 s lifetime.
        var bullet = Object.Instantiate(prefab, Vector3.zero, Quaternion.Euler(0, 90, 0));
        Run(1);
        Assert.Equal(20, bullet.transform.position.x, 3);
        Run(1);
        Assert.True(bullet == null);

        var enemy = Enemy(5);
        // This takes health from 2 to 1, so a single bullet of damage 1 finishes the enemy.
        enemy.GetComponent<EnemyHealthManager>().HurtEnemy(1);
        bullet = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        // Neither the duck nor another bullet counts as a hit: the bullet survives and the sound
        // stays off.
        bullet.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = l.duck });
        bullet.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = l.bullet });
        Assert.True(bullet != null && !prefab.hurtsound.isPlaying);
        bullet.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = enemy });
        Run(0.125f);
        Assert.True(bullet == null && enemy == null && prefab.hurtsound.isPlaying);
    }

    [Fact]
    public void EnemyAtNoHealthIsDestroyedForItsKillScore()
    {
        var enemy = Enemy();
        enemy.GetComponent<EnemyHealthManager>().HurtEnemy(1);
        // The first hit leaves 1 health and no score. The second reaches 0, and after the next
        // frame the enemy is gone and its killScore of 10 is added.
        Run(0.125f);
        Assert.True(enemy != null && Status.score == 0);
        enemy.GetComponent<EnemyHealthManager>().HurtEnemy(1);
        Run(0.125f);
        Assert.True(enemy == null && Status.score == 10);
    }

    [Fact]
    public void EnemyTurnsTowardTheDuckAndRunsAtIt()
    {
        var enemy = Enemy(10);
        Run(0.125f);
        // From x = 10 the duck lies along -x, so forward is (-1, 0, 0) and the velocity is the
        // speed of 3 along it.
        Assert.Equal(-1, enemy.transform.forward.x, 2);
        Assert.Equal(-3, enemy.GetComponent<Rigidbody>().velocity.x, 2);
    }

    [Fact]
    public void SpawnerBringsAnEnemyAtItsSpawnPointEverySpawnTime()
    {
        // Adding the constructor's frame, 3 s have passed only after the next frame. The second
        // enemy comes 3 s later.
        Run(2.875f);
        Assert.Empty(Object.FindObjectsOfType<EnemyController>());
        Run(0.125f);
        Assert.Equal(new Vector3(12, 0, 0), Object.FindObjectOfType<EnemyController>().transform.position);
        Run(3);
        Assert.Equal(2, Object.FindObjectsOfType<EnemyController>().Length);
    }

    [Fact]
    public void DuckPicksUpACoin()
    {
        l.coin.SendMessage("OnTriggerEnter", Duck);
        Assert.True(l.coin == null);
        Assert.Equal(5, Status.score);
    }

    [Fact]
    public void BreadHealsNeverPastPlayerHealth()
    {
        // Health goes 10 - 2 = 8. Bread's 5 would make 13, but the result stays at 10.
        Status.HurtPlayer(2);
        l.bread.SendMessage("OnTriggerEnter", Duck);
        Assert.True(l.bread == null);
        Assert.Equal(10, Status.curHealth);
    }

    [Fact]
    public void PickupsAndTheExitIgnoreAllButTheDuck()
    {
        // The hurtbox collider is not the duck's, so nothing is taken and the exit keeps scene 1.
        foreach (var g in new[] { l.coin, l.bread, l.boost, l.exit })
            g.SendMessage("OnTriggerEnter", Hurtbox);
        Assert.True(l.coin != null && l.bread != null && l.boost != null);
        Assert.Equal((0, 10, 1), (Status.score, Status.curHealth, Scene));
        Assert.Equal(5, l.duck.GetComponent<PlayerController>().speed);
    }

    [Fact]
    public void EnemyTouchingTheHurtboxHurtsUntilGameOver()
    {
        var enemy = Enemy(5);
        // Touching the duck's own collider does nothing. Touching the hurtbox deals 3 damage: 10 →
        // 7, and the bar reads 0.7.
        enemy.SendMessage("OnTriggerEnter", Duck);
        Assert.Equal(10, Status.curHealth);
        enemy.SendMessage("OnTriggerEnter", Hurtbox);
        Assert.Equal(7, Status.curHealth);
        Assert.Equal(0.7f, l.hud.GetComponent<Image>().fillAmount, 3);
        Status.addScore(5);
        // Health goes 7 → 4 → 1 → -2. The third hit loads scene 4, and health, score and bar are
        // reset to 10, 0 and full.
        for (int i = 0; i < 3; i++)
            enemy.SendMessage("OnTriggerEnter", Hurtbox);
        Run(0.125f);
        Assert.Equal((4, 10, 0, 1f), (Scene, Status.curHealth, Status.score, l.hud.GetComponent<Image>().fillAmount));
    }

    [Fact]
    public void SpeedBoostDoublesSpeedForTenSeconds()
    {
        var player = l.duck.GetComponent<PlayerController>();
        l.boost.SendMessage("OnTriggerEnter", Duck);
        Assert.True(l.boost == null);
        Assert.Equal(10, player.speed);
        // Just before 10 s the speed is still doubled. The frame reaching 10 s restores 5.
        Run(9.875f);
        Assert.Equal(10, player.speed);
        Run(0.125f);
        Assert.Equal(5, player.speed);
    }

    [Fact]
    public void HudShowsScoreAndTheWellPortraitFromThirtyPercent()
    {
        var bar = l.hud.GetComponent<HealthBar>();
        Assert.True(bar.wellPortrait.activeSelf);
        Status.addScore(7);
        // Health 3 of 10 is 30 % and keeps the well portrait. At 2 the hurt portrait replaces it.
        Status.HurtPlayer(7);
        Run(0.125f);
        Assert.Equal("Score: 7", l.scoreText.GetComponent<Text>().text);
        Assert.True(bar.wellPortrait.activeSelf);
        Status.HurtPlayer(1);
        Run(0.125f);
        Assert.True(!bar.wellPortrait.activeSelf && bar.hurtPortrait.activeSelf);
    }

    [Fact]
    public void HealthBarWithNoRangeReadsZero()
    {
        var bar = new GameObject("Bar").AddComponent<HealthBar>();
        bar.ImgHealthBar = bar.gameObject.AddComponent<Image>();
        bar.ImgHealthBar.fillAmount = 1;
        // With max left at 0, the fill reads 0.
        bar.SetHealth(5);
        Assert.Equal(0, bar.ImgHealthBar.fillAmount);
    }

    [Fact]
    public void GameStatusOutlivesTheSceneAndStaysOne()
    {
        Status.addScore(5);
        Status.HurtPlayer(2);
        // The load destroys every object not kept. The kept GameStatus survives, and the new one
        // destroys itself on its first frame.
        SceneManager.LoadScene(2);
        var second = new GameObject("Game Status").AddComponent<GameStatus>();
        Run(0.125f);
        Assert.True(second == null);
        Assert.Equal((5, 8), (Status.score, Status.curHealth));
    }

    [Fact]
    public void ExitLoadsTheNextSceneAndResetsOnWinning()
    {
        Status.addScore(5);
        l.exit.SendMessage("OnTriggerEnter", Duck);
        Assert.Equal((2, 5), (Scene, Status.score));
        // The first exit was destroyed by the load, so scene 2 gets its own exit. Taking it goes
        // to scene 3 and resets score to 0 and health to 10.
        new GameObject("Exit").AddComponent<ExitScript>();
        Run(0.125f);
        Status.HurtPlayer(2);
        GameObject.Find("Exit").SendMessage("OnTriggerEnter", Duck);
        Assert.Equal((3, 0, 10), (Scene, Status.score, Status.curHealth));
    }

    [Fact]
    public void BoundaryDestroysWhatLeavesIt()
    {
        var enemy = Enemy();
        l.boundary.SendMessage("OnTriggerExit", enemy.GetComponent<Collider>());
        Assert.True(enemy == null);
    }

    [Fact]
    public void CameraStaysAboveTheDuckAndEscapeQuits()
    {
        Input.axes["Vertical"] = 1;
        // Walking 1 s at speed 5 puts the duck at z = 5. The camera keeps its 14-unit height above
        // it.
        Run(1);
        Assert.Equal(new Vector3(0, 14, 5), Object.FindObjectOfType<Camera>().transform.position);
        Assert.False(Application.quit);
        Input.keys.Add("escape");
        Run(0.125f);
        Assert.True(Application.quit);
    }

    [Fact]
    public void PlayerHealthManagerLoadsGameOverAtNoHealth()
    {
        var health = new GameObject("Player").AddComponent<PlayerHealthManager>();
        // This is set before the first frame, so Start takes it up. Health goes 3 - 2 = 1 and the
        // scene stays; the next hit reaches 0 and loads scene 4.
        health.startHealth = 3;
        Run(0.125f);
        health.HurtPlayer(2);
        Run(0.125f);
        Assert.Equal((1, 1), (health.curHealth, Scene));
        health.HurtPlayer(1);
        Run(0.125f);
        Assert.Equal(4, Scene);
    }

    [Fact]
    public void ResetGameRestoresHealthAndScore()
    {
        Status.addScore(5);
        Status.HurtPlayer(4);
        new GameObject("Reset").AddComponent<ResetGame>();
        // On its first frame ResetGame restores score 0, health 10 and a full bar.
        Run(0.125f);
        Assert.Equal((0, 10, 1f), (Status.score, Status.curHealth, l.hud.GetComponent<Image>().fillAmount));
    }
}
