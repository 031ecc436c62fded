/*
 * Tests single rules through the Play helpers: how far a skill can be bought, when a round really
 * ends, how enemy health bars fill or hide, when the gold magnet acts, and when arrows are
 * removed. Each test loads the level, sets public or private values directly and then steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void TenSkillBuysFillTheBarAndAnEleventhBuysNothing()
    {
        Load("Level");
        Do("1");
        game.enemiesLeft = 0;
        Do("1");
        game.gold = 1000;
        for (int buy = 0; buy < 11; buy++) Do("click Health");
        Do("1");
        // Health costs 10 and rises by 5 per buy, so ten buys cost 10 + 15 + ... + 55 = 325, the
        // next cost shown is 60, and max health goes from 10 to 30 at 2 per buy; the eleventh
        // click finds the bar full and takes nothing.
        Assert.Equal(1000 - 325, game.gold);
        Assert.Equal("60", Text("HealthCost"));
        Assert.Equal(1, Get<Image>("HealthLevel").fillAmount);
        Assert.Equal(30, player.GetComponent<Health>().maxHealth);
    }

    [Fact]
    public void RoundWaitsForTheLastCoin()
    {
        Load("Level");
        GameObject enemy = Spawn(0, 5, 0);
        Do("1");
        enemy.GetComponent<Health>().TakeDamage(3);
        // With the count at 1, this death brings it to 0, yet the skill menu appears only once the
        // dropped coin is gone.
        game.enemiesLeft = 1;
        Do("1");
        Assert.Equal(0, game.enemiesLeft);
        Assert.Null(GameObject.Find("SkillMenu"));
        Do("320");
        Assert.NotNull(GameObject.Find("SkillMenu"));
    }

    [Fact]
    public void EnemiesTakeEveryHitAndOneHitEnemiesHideTheirBar()
    {
        Load("Level");
        GameObject enemy = Spawn(0, 5, 0), weak = Spawn(0, -5, 0);
        weak.GetComponent<Health>().maxHealth = 1;
        Do("1");
        enemy.GetComponent<Health>().TakeDamage(1);
        enemy.GetComponent<Health>().TakeDamage(1);
        // Two hits of 1 against 3 leave 1/3, and a max health of 1 keeps the weak enemy's bar
        // hidden.
        Assert.Equal(1 / 3f, Fill(enemy), 3);
        Assert.False(Field<Image>(weak.GetComponent<Health>(), "healthBar").gameObject.activeInHierarchy);
    }

    [Fact]
    public void MagnetIsOffAtStartAndOnceOnPullsOnlyCoinsInItsRadius()
    {
        Load("Level");
        GoldMagnet magnet = player.GetComponent<GoldMagnet>();
        // The magnet is switched on before the first step, and the field reads false after it, so
        // starting turns it off.
        Engine.Set(magnet, "isActive", true);
        GameObject near = Spawn(0, 3, 0), far = Spawn(0, -5, 0);
        Do("1");
        Assert.False(Field<bool>(magnet, "isActive"));
        near.GetComponent<Health>().TakeDamage(3);
        far.GetComponent<Health>().TakeDamage(3);
        Do("1");
        Gold[] coins = Object.FindObjectsOfType<Gold>();
        Vector3 nearAt = coins[0].transform.position, farAt = coins[1].transform.position;
        magnet.Setup(1, 5);
        Do("5");
        Assert.True(coins[0].transform.position.x < nearAt.x);
        // After Setup, the coin from x 3 moves toward smaller x, and the coin from x -5 stays
        // where it was.
        Assert.Equal(farAt.x, coins[1].transform.position.x);
    }

    [Fact]
    public void ArrowsStopAtAWallAndAfterTheirLifetime()
    {
        Load("Level");
        Arrow prefab = Field<Arrow>(Spawn(1, 0, -3).GetComponent<Enemy>(), "arrow");
        Arrow atWall = Object.Instantiate(prefab, new Vector3(6.5f, 0), Quaternion.LookRotation(new Vector3(1, 0)));
        Arrow spent = Object.Instantiate(prefab, new Vector3(0, 3), Quaternion.LookRotation(new Vector3(-1, 0)));
        atWall.speed = spent.speed = 6;
        atWall.lifeTime = spent.lifeTime = 0.5f;
        // At speed 6 with a lifetime of 0.5, the arrow fired right from x 6.5 is gone within 10
        // steps, and the arrow fired left from x 0 first passes x 0 and is then gone after its
        // lifetime.
        Do("10");
        Assert.True(atWall == null);
        Assert.True(spent.transform.position.x < 0);
        Do("30");
        Assert.True(spent == null);
    }
}
