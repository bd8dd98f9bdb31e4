using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/JOBS.md, each playing its scene through the start's own builder and input,
// then the error paths that the jobs rest on. One class, so they run one at a time on the one world.
public class JobTests
{
    static List<GameObject> All(string name) => Engine.Objects.Where(g => g.name == name).ToList();
    static GameObject Find(string name) => All(name).Single();
    static string Text(string name) => Find(name).GetComponentInChildren<Text>().text;
    static string State(GameObject g) => g.GetComponentInChildren<Animator>().state;
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static float Bar => Find("HealthBar").GetComponent<Slider>().value;

    // Gives the player money and stands him at x on the shop spots' row.
    static PlayerScore StandWithMoney(int money, float x)
    {
        var player = Find("Player");
        player.transform.position = new Vector3(x, 0, 0);
        player.GetComponent<PlayerScore>().currentScore = money;
        return player.GetComponent<PlayerScore>();
    }

    [Fact]
    public void MenuPlaysTheGameEscapeReturnsAndQuitQuits()
    {
        Host.Load(0);
        Host.Step("click Play");
        Assert.Equal(1, Scene);
        Host.Step("Escape");
        Assert.Equal(0, Scene);
        Host.Step("click Quit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void MusicLivesIntoTheGameAndOnlyOneStaysBackInTheMenu()
    {
        Host.Load(0);
        var music = Find("Music");
        Host.Step("click Play");
        Assert.Same(music, Find("Music"));
        Host.Step("Escape *2");
        Assert.Same(music, Find("Music"));
    }

    [Fact]
    public void WalkingRampsPlaysTheLargerAxisClipAndLogsABump()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Host.Load(1);
        var player = Find("Player").transform;
        Host.Step("S *2");
        Assert.Equal(-0.006f, player.position.y, 4);
        Host.Step("S *40");
        Assert.Equal("PlayerDown", State(player.gameObject));
        Assert.Equal("Wall", log.ToString().Trim());
        Host.Step("D *30");
        Assert.Equal("PlayerRight", State(player.gameObject));
        float x = player.position.x;
        Host.Step("*5");
        Assert.True(player.position.x > x);
    }

    [Fact]
    public void CameraClosesDragSpeedTimesTheStepOfTheGapAndKeepsItsZ()
    {
        Host.Load(1);
        Host.Step("D *30");
        Transform camera = Find("Main Camera").transform, player = Find("Player").transform;
        Vector3 from = camera.position, target = player.position;
        Host.Step("D");
        Assert.Equal(from.x + (target.x - from.x) * 5 * 0.02f, camera.position.x, 4);
        Assert.Equal(-10, camera.position.z);
    }

    [Fact]
    public void GunTurnsToTheMouseAndIsFlippedOnTheLeft()
    {
        Host.Load(1);
        var gun = Find("Gun").transform;
        Host.Step("@700,300");
        Assert.Equal(1, gun.up.x, 3);
        Host.Step("@100,300");
        Assert.Equal(-1, gun.up.x, 3);
        Assert.Equal(-1, (gun.rotation * new Vector3(0, 0, 1)).z, 3);
    }

    [Fact]
    public void HoldingMouse0FiresTowardTheMouseAtMostEveryShootInterval()
    {
        Host.Load(1);
        Host.Step("Mouse0 @400,600 *15");
        var bullet = Find("Bullet(Clone)").transform;
        Assert.Equal(0, bullet.position.x, 3);
        Assert.Equal(0.7f + 10 * 0.02f * 14, bullet.position.y, 3);
        Host.Step("Mouse0 *5");
        Assert.Equal(2, All("Bullet(Clone)").Count);
    }

    [Fact]
    public void BulletIsGoneAfterItsLifeOnAnObstacleAndOnAnEnemyThatTakesItsDamage()
    {
        Host.Load(1);
        Host.Step("Mouse0 @400,600 *1");
        Host.Step("*45");
        Assert.Single(All("Bullet(Clone)"));
        Host.Step("*10");
        Assert.Empty(All("Bullet(Clone)"));
        Host.Step("Mouse0 @400,0");
        Host.Step("*15");
        Assert.Empty(All("Bullet(Clone)"));
        var enemies = All("Enemy(Clone)");
        enemies[0].transform.position = new Vector3(3, 0, 0);
        enemies[1].transform.position = new Vector3(-100, 0, 0);
        Host.Step("Mouse0 @700,300");
        Host.Step("*10");
        Assert.Empty(All("Bullet(Clone)"));
        Host.Step("Mouse0 *40");
        Assert.True(enemies[0] == null);
    }

    [Fact]
    public void EnemyWalksToThePlayerFacingItsWayAndHitsAtOnceThenEveryTimeToAttack()
    {
        Host.Load(1);
        var enemies = All("Enemy(Clone)");
        enemies[0].transform.position = new Vector3(3, 0, 0);
        enemies[1].transform.position = new Vector3(0, -100, 0);
        Host.Step("*10");
        Assert.Equal(2.5f, enemies[0].transform.position.x, 3);
        Assert.Equal("EnemyLeft", State(enemies[0]));
        Assert.Equal("EnemyUp", State(enemies[1]));
        Host.Step("*30");
        Assert.Equal(0.95f, Bar, 3);
        Host.Step("*50");
        Assert.Equal(0.9f, Bar, 3);
    }

    [Fact]
    public void HitsLowerTheBarAndAtZeroTheGameReloadsAfresh()
    {
        Host.Load(1);
        Host.Step("");
        var player = Find("Player");
        player.GetComponent<PlayerHealth>().TakeDamagePlayer(40);
        Host.Step("");
        Assert.Equal(0.6f, Bar, 3);
        player.GetComponent<PlayerScore>().currentScore = 5;
        player.GetComponent<PlayerHealth>().TakeDamagePlayer(60);
        Host.Step("*2");
        Assert.True(player == null);
        Assert.Equal(1, Scene);
        Assert.Equal(1, Bar);
        Assert.Equal("Money: 0000", Text("Money"));
        Assert.Same(Find("WaveManager").GetComponent<WaveManager>(), WaveManager.instance);
    }

    [Fact]
    public void AKillAddsMoneyAndAnExactBalanceBuys()
    {
        Host.Load(1);
        Host.Step("");
        var enemy = All("Enemy(Clone)")[0];
        enemy.GetComponent<Enemy>().TakeDamageEnemy(3);
        Host.Step("");
        Assert.True(enemy == null);
        Assert.Equal(1, WaveManager.instance.currentlyAlive);
        Assert.Equal("Money: 0007", Text("Money"));
        var score = Find("Player").GetComponent<PlayerScore>();
        Assert.True(score.Buy(7));
        Assert.Equal(0, score.currentScore);
    }

    [Fact]
    public void DoorSpotPromptsAndEWithEnoughMoneyRemovesTheDoorRoomAndSpot()
    {
        Host.Load(1);
        var score = StandWithMoney(20, 7);
        Host.Step("");
        Assert.Equal("Press E to open door for 20", Text("DoorPrompt"));
        Assert.Equal("Active", State(Find("DoorPrompt")));
        StandWithMoney(20, 0);
        Host.Step("");
        Assert.Equal("Deactive", State(Find("DoorPrompt")));
        StandWithMoney(20, 7);
        Host.Step("E");
        Assert.Empty(All("Door").Concat(All("Room")).Concat(All("DoorSpot")));
        Assert.Equal(0, score.currentScore);
    }

    [Fact]
    public void UpgradeSpotSwitchesTheStrongerGunOnAndTheFirstOff()
    {
        Host.Load(1);
        StandWithMoney(20, -7);
        Host.Step("");
        Assert.Equal("Press E to buy a better gun for 20", Text("GunPrompt"));
        Host.Step("E");
        Assert.Single(All("StrongGun"));
        Assert.Empty(All("Gun"));
    }

    [Fact]
    public void WavesGrowAndSpawnAtActivePointsTheRoomsOnceItsDoorIsBought()
    {
        Host.Load(1);
        Host.Step("");
        All("SpawnPoint").ForEach(p => p.GetComponent<SpawnPoint>().pointIsActive = false);
        Assert.True(System.Threading.Tasks.Task.Run(WaveManager.instance.SpawnEnemies).Wait(1000));
        var points = All("SpawnPoint").Select(p => p.transform).ToList();
        // The room's point, inside a WaveDisabler, is not active until the door is bought.
        KillAllAndAssertTheWaveSpawns("Wave 1", 4, points[0], points[1]);
        StandWithMoney(20, 7);
        Host.Step("E *2");
        points[0].position = points[1].position = new Vector3(100, 100, 0);
        Host.Step("");
        KillAllAndAssertTheWaveSpawns("Wave 2", 6, points[2]);
    }

    static void KillAllAndAssertTheWaveSpawns(string banner, int count, params Transform[] points)
    {
        All("Enemy(Clone)").ForEach(e => e.GetComponent<Enemy>().TakeDamageEnemy(3));
        Host.Step("*2");
        Assert.Equal(banner, Text("Banner"));
        Assert.Equal("NewWave", State(Find("Banner")));
        var spawned = All("Enemy(Clone)");
        Assert.Equal(count, spawned.Count);
        Assert.All(spawned, e => Assert.Contains(points, p =>
            Math.Abs(e.transform.position.x - p.position.x) <= 1 && Math.Abs(e.transform.position.y - p.position.y) <= 1));
    }

    // The error paths that the jobs rest on.
    [Fact]
    public void TooLittleMoneyOpensNothingAndTakesNothing()
    {
        Host.Load(1);
        var score = StandWithMoney(19, 7);
        Host.Step("E *2");
        Assert.Single(All("Door"));
        Assert.Single(All("DoorSpot"));
        Assert.Equal(19, score.currentScore);
    }

    [Fact]
    public void EnemiesOnTheShopSpotsLetTheFarPlayerBuyNothing()
    {
        Host.Load(1);
        var enemies = All("Enemy(Clone)");
        enemies[0].transform.position = new Vector3(7, 0, 0);
        enemies[1].transform.position = new Vector3(-7, 0, 0);
        var score = StandWithMoney(40, 0);
        Host.Step("E *2");
        Assert.Equal(40, score.currentScore);
    }

    [Fact]
    public void EscapeOnTheMenuDoesNothing()
    {
        Host.Load(0);
        var menu = Find("Menu");
        Host.Step("Escape *2");
        Assert.Equal(0, Scene);
        Assert.Same(menu, Find("Menu"));
    }

    [Fact]
    public void ASecondHitOnADyingEnemyCountsTheKillOnce()
    {
        Host.Load(1);
        Host.Step("");
        var enemy = All("Enemy(Clone)")[0].GetComponent<Enemy>();
        enemy.TakeDamageEnemy(3);
        enemy.TakeDamageEnemy(3);
        Host.Step("");
        Assert.Equal(1, WaveManager.instance.currentlyAlive);
        Assert.Equal(7, Find("Player").GetComponent<PlayerScore>().currentScore);
    }
}
