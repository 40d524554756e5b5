// One short test for each job of shared/JOBS.md, through the example's scenes and the Unity stand-in.
// The engine's state is static: no test runs in parallel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The constructor resets PlayerPrefs, the quit flag and the held keys before each test, but the
/// score server keeps its entries for the whole run, so the highscore tests look for their entry
/// with Contains.
/// </summary>
public class GameTests
{
    // Die Highscore-Anfragen gehen an den Stand-in auf einem freien Port
    static GameTests()
    {
        // Port 0 lets the system pick a free port, and Urls then holds the real address; as the
        // default proxy, it receives the game's score requests whatever host they name.
        HttpClient.DefaultProxy = new WebProxy(ScoreServer.Start(0).Urls.First());
    }

    public GameTests()
    {
        Register();
        PlayerPrefs.DeleteAll();
        Application.quitted = false;
        // Only the down set is cleared by frames, so a key an earlier test left pressed would
        // still read as held.
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
        {
            Input.Release(key);
        }
    }

    /// <summary>
    /// Rounding to two places lets positions reached by gradual approach compare as exact tuples.
    /// </summary>
    private static (double, double, double) At(GameObject o)
    {
        var p = o.transform.position;
        return (Math.Round(p.x, 2), Math.Round(p.y, 2), Math.Round(p.z, 2));
    }

    [Fact]
    public void MainMenuShowsBestTimeAndCoins()
    {
        PlayerPrefs.SetInt("CoinsGesamt", 7);
        Load("MainMenu");
        Assert.Equal("1000000", best.text);
        Assert.Equal("Coins: 7", total.text);
    }

    [Fact]
    public void MenuButtonsGoToSceneOrQuit()
    {
        Load("MainMenu");
        var handler = canvas.GetComponent<ButtonHandler>();
        handler.goTo("Tutorial");
        Engine.Frame();
        Assert.Equal("Tutorial", SceneName);
        PlayerPrefs.SetString("SceneIn", "Level1");
        // Without a name, goTo uses SceneIn, and a stored "Quit" quits just as goTo("Quit") does,
        // with no frame needed.
        handler.goTo();
        Engine.Frame();
        Assert.Equal("Level1", SceneName);
        handler.goTo("Quit");
        Assert.True(Application.quitted);
        Application.quitted = false;
        PlayerPrefs.SetString("SceneIn", "Quit");
        handler.goTo();
        Assert.True(Application.quitted);
    }

    [Fact]
    public void LoadingScreenCountsThenLoadsLevel()
    {
        Load("MainMenu");
        canvas.GetComponent<ButtonHandler>().loadingScreen("Level1");
        Assert.False(canvas.activeSelf);
        Assert.True(loadingCamera.activeSelf);
        var shown = new List<string>();
        // The cap of 1000 frames makes a stuck count fail the assertion instead of hanging; empty
        // readings are dropped and Distinct keeps the first occurrences, so the count must run
        // from 1% to 99% in order.
        for (int i = 0; i < 1000 && SceneName == "MainMenu"; i++)
        {
            Engine.Frame();
            shown.Add(loading.text);
        }
        Assert.Equal("Level1", SceneName);
        Assert.Equal(Enumerable.Range(1, 99).Select(p => $"{p}%"), shown.Where(t => t != "").Distinct());
    }

    [Fact]
    public void ResetSetsBestTimeBack()
    {
        Load("MainMenu");
        PlayerPrefs.SetFloat("TimeUsed", 12.5f);
        reset.GetComponent<ButtonHandler>().resetCoins();
        Assert.Equal("1000000", best.text);
    }

    [Fact]
    public void NameIsAskedWhileNoneIsStored()
    {
        Load("MainMenu");
        Assert.True(nameField.GetComponent<InputField>().enabled && nameButton.GetComponent<Button>().enabled);
        nameField.GetComponent<InputField>().text = "Anna";
        nameButton.GetComponent<saveName>().onClick();
        Load("MainMenu");
        // The saved name comes back lowercased; a stored single space counts as no name.
        Assert.Equal("anna", nameField.GetComponent<InputField>().text);
        Assert.False(nameField.GetComponent<InputField>().enabled || nameButton.GetComponent<Button>().enabled);
        PlayerPrefs.SetString("name", " ");
        Load("MainMenu");
        Assert.True(nameField.GetComponent<InputField>().enabled);
    }

    [Fact]
    public void ShopBuysHealthOnlyWithEnoughCoins()
    {
        Load("MainMenu");
        PlayerPrefs.SetInt("CoinsGesamt", 499);
        var console = Console.Out;
        var log = new StringWriter();
        // Debug.Log writes to Console, so the message is caught by swapping Console.Out, which is
        // restored before the assertions.
        Console.SetOut(log);
        shop.GetComponent<BuyUpgrade>().buyUpgradeHealth();
        Console.SetOut(console);
        Assert.Contains("Nicht genug Coins", log.ToString());
        Assert.Equal((499, 0), (PlayerPrefs.GetInt("CoinsGesamt"), PlayerPrefs.GetInt("HealthPlayer")));
        PlayerPrefs.SetInt("CoinsGesamt", 600);
        shop.GetComponent<BuyUpgrade>().buyUpgradeHealth();
        Assert.Equal((100, 1), (PlayerPrefs.GetInt("CoinsGesamt"), PlayerPrefs.GetInt("HealthPlayer")));
    }

    [Fact]
    public void RunAndJumpWithCharacterController()
    {
        Load("Level1");
        var body = player.GetComponent<Rigidbody2D>();
        var animator = player.GetComponent<Animator>();
        Assert.Equal("Level1", PlayerPrefs.GetString("SceneIn"));
        // The timer stays at 0 through a frame without input and runs once a key is held.
        Engine.Frame();
        Assert.Equal(0, player.GetComponent<CharacterController2D>().time);
        Input.Press(KeyCode.LeftArrow);
        Frames(2);
        Assert.Equal((-1, -1), (body.velocity.x, player.transform.localScale.x));
        Assert.True(animator.GetBool("isRunning") && player.GetComponent<CharacterController2D>().time > 0);

        // Before any Land call the feet report no ground, so the jump is refused; after landing,
        // two jumps succeed and the third is refused until the feet land again three frames later.
        Assert.Equal(-1, Jump(body));
        Land(feet, ground);
        Assert.True(Jump(body) > 0 && animator.GetBool("isJumping"));
        Assert.True(Jump(body) > 0);
        Assert.Equal(-1, Jump(body));
        Frames(3);
        Land(feet, ground);
        Assert.False(animator.GetBool("isJumping"));
        Assert.True(Jump(body) > 0);
    }

    [Fact]
    public void RunAndJumpWithPlayerMovement()
    {
        Load("Tutorial");
        var body = player.GetComponent<Rigidbody2D>();
        Assert.False(camera.GetComponent<Camera>().allowed);
        Input.Press(KeyCode.LeftArrow);
        player.transform.position = new Vector3(1, 0, 0);
        Frames(2);
        Assert.Equal((-1, 180), (body.velocity.x, player.transform.eulerAngles.y));
        Assert.True(player.GetComponent<Animator>().GetBool("isRunning") && camera.GetComponent<Camera>().allowed);

        Assert.True(Jump(body) > 0);
        Assert.True(Jump(body) > 0);
        Assert.Equal(-1, Jump(body));
        // Transform.up for a turn of 60 degrees about z is (-0.87, 0.5, 0), 60 degrees from
        // straight up, and the jump stays refused; at 20 degrees it is allowed.
        groundTop.transform.eulerAngles = new Vector3(0, 0, 60);
        Touch(player, "OnTriggerStay2D", groundTop);
        Assert.Equal(-1, Jump(body));
        groundTop.transform.eulerAngles = new Vector3(0, 0, 20);
        Touch(player, "OnTriggerStay2D", groundTop);
        Assert.True(Jump(body) > 0);
    }

    [Fact]
    public void CamerasFollowPlayer()
    {
        Load("Level1");
        player.transform.position = new Vector3(4, 2, 0);
        Engine.Frame();
        // Starting from x 0, the camera covers only 0.1 to 0.2 of the 4 units in one frame; after
        // 300 frames it sits 0.1 above the player at z -10, with the minimap at z -17.
        Assert.InRange(camera.transform.position.x, 0.1f, 0.2f);
        Frames(300);
        Assert.Equal((4, 2.1, -10), At(camera));
        Assert.Equal((4, 2, -17), At(mini));
        Load("Tutorial");
        player.transform.position = new Vector3(-3, 2, 0);
        Frames(300);
        // In the Tutorial, the camera stays at x 0 for a player at x -3.
        Assert.Equal((0, 2.1, -10), At(camera));
    }

    [Fact]
    public void CoinCountsOnceAndTurnsUntilTaken()
    {
        Load("Level1");
        Frames(8);
        // 8 frames of 0.02 s take 0.16 s, one turn of 90 degrees at updateTimeMax 0.1; once the
        // coin is taken, 20 more frames leave it unturned.
        Assert.Equal(90, coins[0].transform.eulerAngles.y);
        Touch(coins[0], "OnTriggerEnter2D", player);
        // The second touch comes before any frame and must not count again.
        Touch(coins[0], "OnTriggerEnter2D", player);
        Assert.Equal("Coins: 250", coinsLabel.text);
        Frames(20);
        Assert.Equal(90, coins[0].transform.eulerAngles.y);
    }

    [Fact]
    public void HealthFromPrefsThenTime()
    {
        PlayerPrefs.SetInt("HealthPlayer", 5);
        Load("Level1");
        player.GetComponent<PlayerHealth>().playerGetAttacked(6);
        player.GetComponent<PlayerHealth>().playerGetAttacked(1);
        Assert.Equal("Health: -1", healthLabel.text);
        Input.Press(KeyCode.RightArrow);
        Frames(4);
        Assert.Equal("Time: 0.06", healthLabel.text);
        PlayerPrefs.SetInt("HealthPlayer", 0);
        Load("Level1");
        // A stored health of 0 is replaced by the scene's maxHealth of 3.
        Assert.Equal(3, PlayerPrefs.GetInt("HealthPlayer"));
    }

    [Fact]
    public void SwordHitLastsThenHides()
    {
        Load("Level1");
        var edge = sword.GetComponent<EdgeCollider2D>();
        Tap(KeyCode.Mouse0);
        Assert.True(sword.activeSelf && edge.enabled);
        Frames(8);
        Assert.False(edge.enabled);
        // JoystickButton5 does not strike again while the sword still shows; after 25 more frames
        // the sword is hidden and the button works.
        Tap(KeyCode.JoystickButton5);
        Assert.False(edge.enabled);
        Frames(25);
        Assert.False(sword.activeSelf);
        Tap(KeyCode.JoystickButton5);
        Assert.True(edge.enabled);
    }

    [Fact]
    public void FallLoadsDeathSceneAndRestartsLevel()
    {
        Load("Level1");
        Touch(player, "OnTriggerEnter2D", groundEnd);
        Engine.Frame();
        Assert.Equal("DeathScene", SceneName);
        Tap(KeyCode.R);
        Engine.Frame();
        Assert.Equal("Level1", SceneName);
        Load("Tutorial");
        Touch(player, "OnTriggerEnter2D", groundEnd);
        Engine.Frame();
        // goTo() returns to SceneIn, so the death scene leads back to the Tutorial.
        retry.GetComponent<ButtonHandler>().goTo();
        Engine.Frame();
        Assert.Equal("Tutorial", SceneName);
    }

    [Fact]
    public void LevelEndStoresOnlyBetterTimeOnceAndAlwaysTheCoins()
    {
        Load("MainMenu");
        for (int run = 0; run < 2; run++)
        {
            Load("Level1");
            Input.Press(KeyCode.RightArrow);
            // The second run takes 10 frames more, yet TimeUsed stays 0.18: only a better time is
            // stored, while CoinsGesamt grows by 250 each run and the double end touch counts
            // once.
            Frames(10 + run * 10);
            Touch(coins[0], "OnTriggerEnter2D", player);
            Touch(player, "OnTriggerEnter2D", end);
            Touch(player, "OnTriggerEnter2D", end);
            Engine.Frame();
            Assert.Equal("MainMenu", SceneName);
            Assert.Equal(0.18f, PlayerPrefs.GetFloat("TimeUsed"), 3);
            Assert.Equal(250 * (run + 1), PlayerPrefs.GetInt("CoinsGesamt"));
        }
    }

    [Fact]
    public void ForestHidesWhilePlayerInside()
    {
        Load("Level1");
        var tiles = forest.GetComponent<TilemapRenderer>();
        // A touch from the ground's collider leaves the forest drawn; only the player hides it.
        Touch(forest, "OnTriggerEnter2D", ground);
        Assert.True(tiles.enabled);
        Touch(forest, "OnTriggerEnter2D", player);
        Assert.False(tiles.enabled);
        Touch(forest, "OnTriggerExit2D", player);
        Assert.True(tiles.enabled);
    }

    [Fact]
    public void LevelEndPostsNewBestOnlyWithName()
    {
        foreach (var name in new[] { " ", "carla" })
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("name", name);
            Load("MainMenu");
            Engine.Frame();
            string before = list.text;
            Load("Level1");
            Touch(player, "OnTriggerEnter2D", end);
            Frames(3);
            // With the name " " the list is unchanged; with carla, the run's time of 0 is posted
            // and shows once the menu reloads.
            Assert.Equal(name == " ", list.text == before);
        }
        Assert.Contains("carla 0\n\n", list.text);
    }

    [Fact]
    public void InsertedHighscoreShowsAtTheNextReload()
    {
        Load("MainMenu");
        canvas.GetComponent<DataBase>().insertHighscore("dora", "4.5");
        // The insert is not shown after 370 frames (7.4 s at 0.02 s) but is after 380 (7.6 s), so
        // the list is read again between those two times.
        Frames(370);
        Assert.DoesNotContain("dora", list.text);
        Frames(10);
        Assert.Contains("dora 4.5\n\n", list.text);
    }
}
