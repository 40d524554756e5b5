// One short test for each job of shared/JOBS.md, through the example's scenes and the Unity stand-in,
// then the rules that the jobs rest on. The engine's state is static: no test runs in parallel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Register();
        PlayerPrefs.DeleteAll();
        Application.quitted = false;
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
        {
            Input.Release(key);
        }
    }

    private static string Scene => SceneManager.GetActiveScene().name;

    private static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    // Fällt gerade, drückt Space: die Geschwindigkeit nach oben
    private static float Jump(Rigidbody2D body)
    {
        body.velocity = new Vector2(0, -1);
        Tap(KeyCode.Space);
        Engine.Frame();
        return body.velocity.y;
    }

    [Fact]
    public void MainMenuShowsBestTimeAndCoins()
    {
        PlayerPrefs.SetInt("CoinsGesamt", 7);
        Load("MainMenu");
        Assert.Equal(1000000, PlayerPrefs.GetFloat("TimeUsed"));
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
        Assert.Equal("Tutorial", Scene);
        PlayerPrefs.SetString("SceneIn", "Level1");
        handler.goTo();
        Engine.Frame();
        Assert.Equal("Level1", Scene);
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
        var shown = new List<string> { "" };
        for (int i = 0; i < 1000 && Scene == "MainMenu"; i++)
        {
            Engine.Frame();
            if (shown.Last() != loading.text)
            {
                shown.Add(loading.text);
            }
        }
        Assert.Equal("Level1", Scene);
        Assert.Equal(Enumerable.Range(1, 99).Select(p => $"{p}%"), shown.Skip(1));
    }

    [Fact]
    public void ResetSetsBestTimeBack()
    {
        Load("MainMenu");
        PlayerPrefs.SetFloat("TimeUsed", 12.5f);
        reset.GetComponent<ButtonHandler>().resetCoins();
        Assert.Equal(1000000, PlayerPrefs.GetFloat("TimeUsed"));
        Assert.Equal("1000000", best.text);
    }

    [Fact]
    public void NameIsAskedWhileNoneIsStoredAndKeptLowerCase()
    {
        Load("MainMenu");
        Assert.True(nameField.GetComponent<InputField>().enabled);
        Assert.True(nameButton.GetComponent<Button>().enabled);
        nameField.GetComponent<InputField>().text = "Anna";
        nameButton.GetComponent<saveName>().onClick();
        Assert.Equal("anna", PlayerPrefs.GetString("name"));
        Load("MainMenu");
        Assert.False(nameField.GetComponent<InputField>().enabled);
        Assert.False(nameButton.GetComponent<Button>().enabled);
        Assert.Equal("anna", nameField.GetComponent<InputField>().text);
        PlayerPrefs.SetString("name", " ");
        Load("MainMenu");
        Assert.True(nameField.GetComponent<InputField>().enabled);
    }

    [Fact]
    public void ShopBuysHealthOnlyWithEnoughCoins()
    {
        Load("MainMenu");
        PlayerPrefs.SetInt("CoinsGesamt", 499);
        PlayerPrefs.SetInt("HealthPlayer", 3);
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        shop.GetComponent<BuyUpgrade>().buyUpgradeHealth();
        Console.SetOut(console);
        Assert.Contains("Nicht genug Coins", log.ToString());
        Assert.Equal(499, PlayerPrefs.GetInt("CoinsGesamt"));
        Assert.Equal(3, PlayerPrefs.GetInt("HealthPlayer"));
        PlayerPrefs.SetInt("CoinsGesamt", 600);
        shop.GetComponent<BuyUpgrade>().buyUpgradeHealth();
        Assert.Equal(100, PlayerPrefs.GetInt("CoinsGesamt"));
        Assert.Equal(4, PlayerPrefs.GetInt("HealthPlayer"));
    }

    [Fact]
    public void RunAndJumpWithCharacterController()
    {
        Load("Level1");
        var body = player.GetComponent<Rigidbody2D>();
        var animator = player.GetComponent<Animator>();
        var controller = player.GetComponent<CharacterController2D>();
        Assert.Equal("Level1", PlayerPrefs.GetString("SceneIn"));
        Engine.Frame();
        Assert.Equal(0, controller.time);
        Input.Press(KeyCode.LeftArrow);
        Frames(2);
        Assert.Equal(-1, body.velocity.x);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.True(animator.GetBool("isRunning"));
        Assert.True(controller.time > 0);
        Input.Release(KeyCode.LeftArrow);
        Frames(2);
        Assert.Equal(0, body.velocity.x);
        Assert.False(animator.GetBool("isRunning"));

        Assert.Equal(-1, Jump(body));
        Land(feet, ground);
        Assert.True(Jump(body) > 0);
        Assert.True(animator.GetBool("isJumping"));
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
        var view = camera.GetComponent<Camera>();
        Assert.False(view.allowed);
        Input.Press(KeyCode.RightArrow);
        player.transform.position = new Vector3(1, 0, 0);
        Frames(2);
        Assert.Equal(1, body.velocity.x);
        Assert.True(player.GetComponent<Animator>().GetBool("isRunning"));
        Assert.True(view.allowed);
        Input.Release(KeyCode.RightArrow);
        Input.Press(KeyCode.LeftArrow);
        Frames(2);
        Input.Release(KeyCode.LeftArrow);
        Assert.Equal(-1, body.velocity.x);
        Assert.Equal(180, player.transform.eulerAngles.y);

        Assert.True(Jump(body) > 0);
        Assert.True(Jump(body) > 0);
        Assert.Equal(-1, Jump(body));
        Touch(player, "OnTriggerStay2D", groundTop);
        Assert.False(player.GetComponent<Animator>().GetBool("isJumping"));
        Assert.True(Jump(body) > 0);
    }

    [Fact]
    public void CamerasFollowPlayer()
    {
        Load("Level1");
        player.transform.position = new Vector3(4, 2, 0);
        Engine.Frame();
        Assert.InRange(camera.transform.position.x, 0.1f, 0.2f);
        Frames(300);
        Assert.Equal(4, camera.transform.position.x, 2);
        Assert.Equal(2.1f, camera.transform.position.y, 2);
        Assert.Equal(-10, camera.transform.position.z, 2);
        Assert.Equal(new Vector3(4, 2, -17), mini.transform.position);

        Load("Tutorial");
        player.transform.position = new Vector3(-3, 2, 0);
        Frames(300);
        Assert.Equal(0, camera.transform.position.x, 2);
        Assert.Equal(2.1f, camera.transform.position.y, 2);
    }

    [Fact]
    public void CoinCountsOnceAndTurnsUntilTaken()
    {
        Load("Level1");
        var coin = coins[0];
        Frames(8);
        Assert.Equal(90, coin.transform.eulerAngles.y);
        Touch(coin, "OnTriggerEnter2D", player);
        Touch(coin, "OnTriggerEnter2D", player);
        Assert.Equal("Coins: 250", coinsLabel.text);
        Frames(20);
        Assert.Equal(90, coin.transform.eulerAngles.y);
        Assert.Equal(250, player.GetComponent<PlayerCoins>().coins);
    }

    [Fact]
    public void HealthFromPrefsThenTime()
    {
        Load("Level1");
        Assert.Equal(3, PlayerPrefs.GetInt("HealthPlayer"));
        var health = player.GetComponent<PlayerHealth>();
        health.playerGetAttacked(1);
        Assert.Equal("Health: 2", healthLabel.text);
        health.playerGetAttacked(5);
        health.playerGetAttacked(1);
        Assert.Equal("Health: -3", healthLabel.text);
        Input.Press(KeyCode.RightArrow);
        Frames(4);
        Assert.Equal("Time: 0.06", healthLabel.text);

        PlayerPrefs.SetInt("HealthPlayer", 5);
        Load("Level1");
        player.GetComponent<PlayerHealth>().playerGetAttacked(1);
        Assert.Equal("Health: 4", healthLabel.text);
    }

    [Fact]
    public void SwordHitLastsThenHides()
    {
        Load("Level1");
        var edge = sword.GetComponent<EdgeCollider2D>();
        Tap(KeyCode.Mouse0);
        Assert.True(sword.activeSelf);
        Assert.True(edge.enabled);
        Frames(8);
        Assert.False(edge.enabled);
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
        Assert.Equal("DeathScene", Scene);
        Tap(KeyCode.R);
        Engine.Frame();
        Assert.Equal("Level1", Scene);

        Load("Tutorial");
        Touch(player, "OnTriggerEnter2D", groundEnd);
        Engine.Frame();
        Assert.Equal("Tutorial", PlayerPrefs.GetString("SceneIn"));
        retry.GetComponent<ButtonHandler>().goTo();
        Engine.Frame();
        Assert.Equal("Tutorial", Scene);
    }

    [Fact]
    public void LevelEndStoresOnlyBetterTimeOnce()
    {
        Load("MainMenu");
        Load("Level1");
        Input.Press(KeyCode.RightArrow);
        Frames(10);
        Touch(coins[0], "OnTriggerEnter2D", player);
        Touch(player, "OnTriggerEnter2D", end);
        Touch(player, "OnTriggerEnter2D", end);
        Engine.Frame();
        Assert.Equal("MainMenu", Scene);
        float time = PlayerPrefs.GetFloat("TimeUsed");
        Assert.InRange(time, 0.1f, 0.2f);
        Assert.Equal(250, PlayerPrefs.GetInt("CoinsGesamt"));

        Load("Level1");
        Frames(20);
        Touch(coins[0], "OnTriggerEnter2D", player);
        Touch(player, "OnTriggerEnter2D", end);
        Engine.Frame();
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(time, PlayerPrefs.GetFloat("TimeUsed"));
        Assert.Equal(250, PlayerPrefs.GetInt("CoinsGesamt"));
    }

    [Fact]
    public void ForestHidesWhilePlayerInside()
    {
        Load("Level1");
        var tiles = forest.GetComponent<TilemapRenderer>();
        Touch(forest, "OnTriggerEnter2D", ground);
        Assert.True(tiles.enabled);
        Touch(forest, "OnTriggerEnter2D", player);
        Assert.False(tiles.enabled);
        Touch(forest, "OnTriggerExit2D", player);
        Assert.True(tiles.enabled);
    }
}
