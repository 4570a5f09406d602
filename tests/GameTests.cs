/*
 * Drives the game without a screen through the stub's Host: each test loads a scene with
 * Program.Build, moves or places objects, runs frames and checks the scene list, the printed lines
 * and the score texts. All tests share the engine's static state. The constructor restores what a
 * test may change, and Host.Load clears the scene, coroutines and contacts. Run redirects Console
 * output and leaves it redirected, and the high score test writes PlayerPrefs.txt in the working
 * directory.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that no two tests run at once on the engine's static state.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test; running is reset because the Escape test leaves it
    /// false.
    /// </summary>
    public GameTests()
    {
        Host.builder = Program.Build;
        Host.running = true;
    }

    // Runs frames for these seconds, the key pressed in the first; returns what they printed.
    static string Run(float seconds, string key = null)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // The key is cleared after the first frame; Run(0.02f) runs exactly one frame, and longer
        // spans run about seconds divided by 0.02 frames.
        for (float t = 0; t < seconds; t += Time.deltaTime, key = null)
        {
            Host.Frame(key);
        }
        return output.ToString();
    }

    static GameObject Named(string name) => Host.scene.FirstOrDefault(o => o.name == name);

    static string Score(string name) => Named(name).GetComponent<Text>().text;

    static SpawnPoint Spawner => Named("Spawn Point").GetComponent<SpawnPoint>();

    static GameObject Place(GameObject prefab, string at) => UnityEngine.Object.Instantiate(prefab, Named(at).transform.position, Quaternion.identity);

    // Level 1 with the hero held in place.
    static void Level()
    {
        Host.Load(1);
        // With gravityScale 0, Host's gravity no longer pulls the scene's hero toward the kill
        // point at y = -6.
        Named("Hero").GetComponent<Rigidbody2D>().gravityScale = 0;
    }

    [Fact]
    public void SpaceLiftsTheHeroWithoutItItFallsOntoTheKillPoint()
    {
        Host.Load(1);
        Run(0.1f, "space");
        Assert.True(Named("Hero").transform.position.y > 0);
        // Boxes 1 high overlap the kill point once the hero is below y = -5; at acceleration 9.81
        // × 0.5 = 4.905, falling 5 from rest takes about 1.43 s, inside the 4 s.
        Assert.Contains("Scene 2 loaded", Run(4));
    }

    [Fact]
    public void CoinOnTheHeroScoresOneAndPlaysKachingAtTheDestroyPointItEndsTheRun()
    {
        Level();
        Run(0.02f);
        var coin = Named("Coin");
        coin.transform.position = Named("Hero").transform.position;
        Assert.Contains("[Hero] plays kaching", Run(0.02f));
        Assert.Equal("BTC : 1", Score("Score"));
        Assert.DoesNotContain(coin, Host.scene);
        // Boxes 1 wide touch only when their centres are less than 1 apart, so a copy 1.1 right of
        // the Destroy Point touches it only after moving 0.1 left.
        Place(coin, "Destroy Point").transform.Translate(new Vector3(1.1f, 0, 0));
        Assert.Contains("Scene 3 loaded", Run(0.1f));
    }

    [Fact]
    public void BonusOnTheHeroAddsTenAndPlaysPopAtTheDestroyPointItJustGoes()
    {
        Level();
        var bonus = Place(Spawner.Add10BTC, "Hero");
        Assert.Contains("[Hero] plays pop", Run(0.04f));
        Assert.Equal("BTC : 10", Score("Score"));
        Assert.DoesNotContain(bonus, Host.scene);
        bonus = Place(Spawner.Add10BTC, "Destroy Point");
        Assert.DoesNotContain("loaded", Run(0.04f));
        Assert.DoesNotContain(bonus, Host.scene);
    }

    [Fact]
    public void HeroTouchingTheAddHeroPickupLeavesTwoHeroesAndNoPickup()
    {
        Level();
        Named("Add Hero").transform.position = Named("Hero").transform.position;
        Run(0.04f);
        Assert.Equal(2, Host.scene.Count(o => o.tag == "Hero"));
        Assert.Null(Named("Add Hero"));
    }

    [Fact]
    public void PillarDriftsOntoTheHeroAndEndsTheRunAtTheDestroyPointItGoes()
    {
        Level();
        var pillar = Place(Spawner.pillarSmall, "Destroy Point");
        Assert.DoesNotContain("loaded", Run(0.04f));
        Assert.DoesNotContain(pillar, Host.scene);
        // At x = 2 the pillar is 2 from the hero at 0, so contact needs the gap to drop below 1.
        Place(Spawner.pillarSmall, "Hero").transform.position = new Vector3(2, 0, 0);
        Assert.Contains("Scene 2 loaded", Run(0.6f));
    }

    [Fact]
    public void BackgroundDriftsAndGoesSpawnersSpawnAtOnceAndThreeSecondsLater()
    {
        Level();
        Run(0.02f);
        var background = Named("Background");
        float start = Time.time;
        Run(3.05f);
        // The expected x assumes a start at the spawner's x = 16 and a steady movespeed over the
        // measured time; precision 2 means two decimal places.
        Assert.Equal(16 - Background.movespeed * (Time.time - start), background.transform.position.x, 2);
        Assert.Equal(2, Host.scene.Count(o => o.name == "Background"));
        Assert.Equal(2, Host.scene.Count(o => o.name == "Coin"));
        background.transform.position = Named("Background Destroy").transform.position;
        Run(0.02f);
        Assert.DoesNotContain(background, Host.scene);
    }

    [Fact]
    public void SpawnPointSpawnsOneOfItsFourPrefabsEverySpawnRateSeconds()
    {
        Level();
        // Level runs no frame, so SpawnPoint's Start has not yet run when spawnRate is set.
        Spawner.spawnRate = 1;
        Run(2.5f);
        var names = new[] { "Pillar Small", "Pillar Medium", "Pillar Large", "Add10BTC" };
        Assert.Equal(3, Host.scene.Count(o => names.Contains(o.name)));
    }

    [Fact]
    public void HighScoreIsSavedOnlyWhenBeatenShownByTheNextSceneAndResetByDelete()
    {
        // Clearing the file first keeps earlier runs from changing the starting high score.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Highscore", 2);
        Host.Load(0);
        Run(0.02f);
        var ui = Named("UI").GetComponent<UIManagerScript>();
        ui.AddScore();
        ui.AddScore();
        Assert.Equal("2", Score("Highscore"));
        ui.AddScore();
        // Two frames: a load asked for in the "m" frame happens at its end, so the second frame is
        // the new scene's first.
        Run(0.04f, "m");
        Assert.Equal("3", Score("Highscore"));
        Run(0.02f, "delete");
        Assert.Equal("0", Score("Highscore"));
        Assert.Equal(0, PlayerPrefs.GetInt("Highscore", 0));
    }

    [Fact]
    public void MenuKeysAndButtonLoadScenesAndEscapeEndsTheLoop()
    {
        Host.Load(0);
        Assert.Contains("Scene 1 loaded", Run(0.02f, "p"));
        Assert.Contains("Scene 0 loaded", Run(0.02f, "m"));
        Named("UI").GetComponent<UIManagerScript>().LoadLevel1();
        Assert.Contains("Scene 1 loaded", Run(0.02f));
        Run(0.02f, "escape");
        Assert.False(Host.running);
    }
}
