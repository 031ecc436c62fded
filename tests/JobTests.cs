/*
 * Plays the game's scenes through the Play helpers: each test loads a scene, feeds typed commands
 * through Do, and then checks live objects, texts, health bar fills and static engine state such
 * as AudioListener.volume, Time.timeScale and Engine.quit. JobTests covers menus, movement,
 * shooting, enemies, damage and coins, and RoundTests covers the end of a round, the skill shop,
 * pausing and the game-over screen. Every test starts with Load, directly or through a helper, so
 * keys, the quit flag and time scale are reset before its commands run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of ../shared/jobs.md, played as typed input.</summary>
public class JobTests : Play
{
    /// <summary>
    /// The menu test below finds the splash still up after 110 and gone after 20 more, so 130
    /// clears it; Space is the key that dismisses the title, and one more step follows before the
    /// menu is used.
    /// </summary>
    static void ReachMainMenu()
    {
        Load("MainMenu");
        Do("130", "1 Space", "1");
    }

    [Fact]
    public void MenusSwapOnTimeAnyKeyAndButtonUnderTheSameParent()
    {
        Load("MainMenu");
        Do("110");
        Assert.NotNull(GameObject.Find("Splash"));
        Do("20");
        Assert.Null(GameObject.Find("Splash"));
        Do("1 K");
        Assert.Null(GameObject.Find("Title"));
        Do("1", "click Options", "1", "click Back", "1");
        Assert.Null(Object.FindObjectOfType<Options>());
        // The MainMenu that returns after Back must be parented to Canvas again.
        Assert.Equal("Canvas", GameObject.Find("MainMenu").transform.parent.name);
    }

    [Fact]
    public void MainMenuOpensOptionsWarnsOnBadIdsQuitsAndStartsTheLevel()
    {
        ReachMainMenu();
        MainMenu menu = Get<MainMenu>("MainMenu");
        // No assert follows these direct calls, so the test only requires that both run without
        // throwing.
        menu.OnClickButton(0);
        menu.OnClickButton(7);
        Do("click Options", "1");
        Assert.Null(GameObject.Find("MainMenu"));
        Assert.NotNull(GameObject.Find("SoundSlider"));
        Do("click Back", "1", "click Exit");
        Assert.True(Engine.quit);
        // Engine.quit is static and Load is not called again in this test, so the flag left by the
        // Exit click is cleared by hand.
        Engine.quit = false;
        Do("click Start", "1");
        Assert.NotNull(player);
    }

    [Fact]
    public void OptionsShowTheSlidersAndAcceptSetsTheVolume()
    {
        ReachMainMenu();
        Do("click Options", "slide SoundSlider 40", "slide MusicSlider 70", "1");
        Assert.Equal("SOUND: 40%", Text("SoundText"));
        Assert.Equal("MUSIC: 70%", Text("MusicText"));
        Do("click Accept", "click Back", "1");
        // Accept stored the sound slider as a fraction, so 40% becomes 0.4.
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void PlayerMovesNoFasterDiagonallyFacesTheMouseAndFlips()
    {
        Load("Level");
        Do("mouse 700 100", "60 W D", "1");
        Transform t = player.transform;
        // 2.828 is 4 divided by the square root of 2, so the diagonal walk covered a distance of
        // 4, the same as along one axis.
        Assert.Equal(2.828f, t.position.x, 2);
        Assert.Equal(2.828f, t.position.y, 2);
        Assert.Equal(0, t.position.z);
        Assert.Equal(-1, t.localScale.x);
        // Assigning to a Vector2 drops the z difference between the camera's world point and the
        // player before normalizing.
        Vector2 toMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition) - t.position;
        toMouse = toMouse.normalized;
        // The player's own left, (-1, 0) turned into world space, must point at the mouse.
        Vector3 leftSide = t.rotation * new Vector3(-1, 0);
        Assert.Equal(toMouse.x, leftSide.x, 3);
        Assert.Equal(toMouse.y, leftSide.y, 3);
        // The health bar's parent keeps its right axis on world x, so the bar does not turn with
        // the player.
        Assert.Equal(1, (GameObject.Find("HealthBarParent").transform.rotation * new Vector3(1, 0)).x, 3);
    }

    [Fact]
    public void ShotsFlyAtTheMouseAtTheirRateStopAtWallsHitAnEnemyAndSound()
    {
        Load("Level");
        Do("mouse 700 300", "24 Space");
        // Holding Space through the 24 command must fire exactly four shots.
        Assert.Equal(4, Count<Projectile>());
        AudioSource sound = Get<AudioSource>("Player");
        Assert.True(sound.isPlaying && sound.time > 0.1f);
        Do("36 Space");
        // After 36 more steps, every shot still present must lie between x 0.5 and 7.
        Assert.All(Object.FindObjectsOfType<Projectile>(), shot => Assert.InRange(shot.transform.position.x, 0.5f, 7));
        GameObject enemy = Spawn(0, 3, 0);
        // Fires one step at a time, at most 60 steps, and stops at the first step where the
        // enemy's bar is no longer full, so only one hit is measured.
        for (int frame = 0; frame < 60 && Fill(enemy) == 1; frame++) Do("1 Space");
        // A fill of 2/3 means that one hit took a third of the enemy's health.
        Assert.Equal(2 / 3f, Fill(enemy), 3);
        Assert.NotNull(GameObject.Find("FireExplosion"));
        Do("1");
        Assert.Null(GameObject.Find("FireExplosion"));
    }

    [Fact]
    public void SpawnersShareTheWaveAfterTheirStartWait()
    {
        Load("Level");
        Do("110");
        // Before any enemy appears, the kill counter already shows the wave's total of 3.
        Assert.Equal("3", Text("Kills"));
        Assert.Equal(0, Count<Enemy>());
        Do("300");
        Assert.Equal(3, Count<Enemy>());
        // Both counts of the first wave are used up after three spawns, so the spawners drew from
        // the same wave.
        Assert.Equal(new[] { 0, 0 }, game.waves[0].numEnemies);
    }

    [Fact]
    public void EnemiesHitShootAndLeaveWhenThePlayerIsGone()
    {
        Load("Level");
        Spawn(0, 0.8f, 0);
        Do("1");
        Assert.Equal(0.9f, Fill(player), 3);
        // Damage is switched back on by hand so that the arrow below is counted.
        GameObject.Find("Player").GetComponent<Health>().canTakeDamage = true;
        Spawn(1, 4, 0);
        Do("1");
        Assert.Equal(1, GameObject.Find("Arrows").transform.childCount);
        Do("40");
        // The arrow costs another tenth, taking the bar from 0.9 to 0.8.
        Assert.Equal(0.8f, Fill(player), 3);
        // Destroy is queued for the end of the step, and two steps later every enemy must have
        // removed itself.
        Object.Destroy(player);
        Do("2");
        Assert.Equal(0, Count<Enemy>());
    }

    [Fact]
    public void DamageCostsHealthShakesTheCameraAndDeathEndsTheGame()
    {
        Load("Level");
        Do("1");
        Health health = player.GetComponent<Health>();
        Transform camera = Camera.main.transform;
        Vector3 rest = camera.position;
        health.TakeDamage(3);
        health.TakeDamage(3);
        // The second of two hits of 3 is not counted: 10 minus 3 leaves 7, shown as 0.7 and as the
        // text 7.
        Assert.Equal(0.7f, Fill(player), 3);
        Assert.Equal("7", Text("HealthText"));
        Do("10");
        // The camera is off its rest x while shaking and back exactly on it 50 steps after the
        // hit.
        Assert.NotEqual(rest.x, camera.position.x);
        Do("40");
        Assert.Equal(rest.x, camera.position.x);
        Do("15");
        // After 15 more steps hits count again: 7 minus 3 is 4, a fill of 0.4.
        health.TakeDamage(3);
        Assert.Equal(0.4f, Fill(player), 3);

        GameObject enemy = Spawn(0, 5, 0);
        Do("1");
        enemy.GetComponent<Health>().TakeDamage(5);
        Do("1");
        // The first wave's 3 enemies drop to 2 after this death, which also leaves one coin under
        // Golds.
        Assert.Equal(2, game.enemiesLeft);
        Assert.Equal(1, GameObject.Find("Golds").transform.childCount);

        Do("60");
        // A hit of 10 is more than the 4 health left, so one step later the player is gone and the
        // game-over screen shows.
        health.TakeDamage(10);
        Do("1");
        Assert.Null(player);
        Assert.NotNull(GameObject.Find("GameOver"));
    }

    [Fact]
    public void CoinsAreCreditedDecayAndTheMagnetPullsThem()
    {
        Load("Level");
        GameObject near = Spawn(0, 1.5f, 0), far = Spawn(0, -2.5f, 0);
        Do("1");
        near.GetComponent<Health>().TakeDamage(5);
        far.GetComponent<Health>().TakeDamage(5);
        Do("1");
        Transform golds = GameObject.Find("Golds").transform;
        AudioSource sound = Get<AudioSource>("Coin");
        Do("15 D");
        Assert.InRange(game.gold, 5, 9);
        // The stub's == treats a destroyed object as null, so the coin sound must keep playing
        // after its object has been destroyed.
        Assert.True(sound.isPlaying && sound == null);
        // The far coin at x -2.5 is still there, and after 300 more steps it has decayed.
        Assert.Equal(1, golds.childCount);
        Do("300");
        Assert.Equal(0, golds.childCount);
    }
}

public class RoundTests : Play
{
    /// <summary>Ends the first round as its last enemy's death would.</summary>
    static void EndRound()
    {
        Load("Level");
        Do("1");
        // This hit means the full bar checked after the next wave starts comes from a refill, not
        // from the starting value.
        player.GetComponent<Health>().TakeDamage(2);
        game.enemiesLeft = 0;
        Do("1");
    }

    [Fact]
    public void RoundEndsIntoTheSkillMenuAndStartBeginsTheNextWave()
    {
        EndRound();
        Assert.NotNull(GameObject.Find("SkillMenu"));
        Assert.Null(GameObject.Find("UI"));
        Assert.False(player.GetComponent<Player>().allowedFireing);
        Assert.False(player.GetComponent<Health>().canTakeDamage);
        // Moved away from the start so that the reset to x 0 below can be seen.
        player.transform.position = new Vector3(3, 2);
        Do("click Start", "1");
        Assert.Null(GameObject.Find("SkillMenu"));
        Assert.Equal("Wave 2", Text("Wave"));
        // The second wave has 5 enemies, shown on the counter and all spawned within 300 steps.
        Assert.Equal("5", Text("Kills"));
        Assert.Equal(0, player.transform.position.x);
        Assert.Equal(1, Fill(player));
        Assert.NotNull(GameObject.Find("UI"));
        Do("300");
        Assert.Equal(5, Count<Enemy>());
    }

    [Fact]
    public void RoundWinButtonHidesItAndOpensTheSkillMenu()
    {
        Load("Level");
        // RoundWin starts inactive, so Inactive finds it and the test shows it by hand.
        Inactive("RoundWin").SetActive(true);
        Do("1", "click Continue");
        Assert.Null(GameObject.Find("RoundWin"));
        Assert.NotNull(GameObject.Find("SkillMenu"));
    }

    [Fact]
    public void SkillsCostGoldRisingByTheirSurchargeUntilTheBarIsFull()
    {
        EndRound();
        game.gold = 54;
        // From 54 gold, Health, Speed and Magnet leave 19, which is less than the damage cost of
        // 20, so damage stays 1 and its bar stays empty; one Health buy raises max health from 10
        // to 12 and the next Health cost to 15.
        Do("click Health", "click Speed", "click Magnet", "click Damage", "1");
        Assert.Equal(12, player.GetComponent<Health>().maxHealth);
        Assert.Equal(5, player.GetComponent<Player>().speed);
        Assert.True(Field<bool>(player.GetComponent<GoldMagnet>(), "isActive"));
        Assert.Equal(1, player.GetComponent<Player>().damage);
        Assert.Equal("19", Text("Points"));
        Assert.Equal("15", Text("HealthCost"));
        Assert.Equal("20", Text("DamageCost"));
        Assert.Equal(0, Get<UnityEngine.UI.Image>("DamageLevel").fillAmount);
    }

    [Fact]
    public void EscapePausesAndResumesExceptOverTheSkillMenuAndExitLeavesTimeRunning()
    {
        Load("Level");
        // While the game is paused, holding Space fires nothing.
        Do("1 Escape", "mouse 700 300", "10 Space");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Count<Projectile>());
        Do("1 Escape");
        Assert.Equal(1, Time.timeScale);
        Do("1", "1 Escape", "click Resume", "1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Pause"));
        Inactive("SkillMenu").SetActive(true);
        // Escape does nothing while the skill menu is showing, so no pause menu appears.
        Do("1 Escape");
        Assert.Null(GameObject.Find("Pause"));
        Inactive("SkillMenu").SetActive(false);
        Do("1", "1 Escape", "click Exit", "1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("Splash"));
    }

    [Fact]
    public void HoldingAKeyOnGameOverReloadsTheLevelAndLettingGoDrains()
    {
        Load("Level");
        Do("1");
        player.GetComponent<Health>().TakeDamage(10);
        Do("1", "50 K", "10");
        // After 50 steps holding K and 10 steps without it, the private bar must read 0.2; 90 more
        // steps of K reload the level with a new player.
        Assert.Equal(0.2f, Field<UnityEngine.UI.Image>(Object.FindObjectOfType<GameOverMenu>(), "bar").fillAmount, 3);
        Do("90 K");
        Assert.NotNull(player);
        Assert.Null(GameObject.Find("GameOver"));
    }
}
