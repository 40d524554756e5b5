// Starts the game at its main menu and plays a short round as a player would, printing what the screen shows.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using static Scenes;

public static class Program
{
    private static void Show(string line)
    {
        Console.WriteLine(line);
    }

    private static void Menu()
    {
        Show($"Menu: best time {best.text}, {total.text}, health {PlayerPrefs.GetInt("HealthPlayer")}");
        Show($"Highscores:\n{list.text.TrimEnd()}");
    }

    private static void Jump(string what)
    {
        Tap(KeyCode.Space);
        Engine.Frame();
        var body = player.GetComponent<Rigidbody2D>();
        Show($"{what}: velocity y {body.velocity.y}, isJumping {player.GetComponent<Animator>().GetBool("isJumping")}");
    }

    public static void Main()
    {
        Register();
        SceneManager.LoadScene("MainMenu");
        Frames(2);
        Menu();
        nameField.GetComponent<InputField>().text = "Anna";
        nameButton.GetComponent<saveName>().onClick();
        Show($"Name saved: {PlayerPrefs.GetString("name")}");
        shop.GetComponent<BuyUpgrade>().buyUpgradeHealth();

        canvas.GetComponent<ButtonHandler>().loadingScreen("Level1");
        for (string shown = ""; SceneManager.GetActiveScene().name == "MainMenu"; Engine.Frame())
        {
            if (loading.text != shown && (loading.text == "1%" || loading.text == "99%"))
            {
                Show($"Loading: {loading.text}");
            }
            shown = loading.text;
        }

        Show($"Level1: SceneIn {PlayerPrefs.GetString("SceneIn")}, health {PlayerPrefs.GetInt("HealthPlayer")}");
        var body = player.GetComponent<Rigidbody2D>();
        Input.Press(KeyCode.LeftArrow);
        Frames(5);
        Input.Release(KeyCode.LeftArrow);
        Show($"Left: velocity x {body.velocity.x}, scale x {player.transform.localScale.x}");
        Input.Press(KeyCode.RightArrow);
        Frames(5);
        Show($"Right: velocity x {body.velocity.x}, scale x {player.transform.localScale.x}, isRunning {player.GetComponent<Animator>().GetBool("isRunning")}");
        Land(feet, ground);
        Jump("Jump");
        Jump("Double jump");
        body.velocity = new Vector2(body.velocity.x, -1);
        Jump("Third jump, falling");
        Frames(3);
        Land(feet, ground);
        Show($"Landed: isJumping {player.GetComponent<Animator>().GetBool("isJumping")}");

        Tap(KeyCode.Mouse0);
        Show($"Sword: shown {sword.activeSelf}, collider {sword.GetComponent<EdgeCollider2D>().enabled}");
        Frames(30);
        Show($"Sword later: shown {sword.activeSelf}, collider {sword.GetComponent<EdgeCollider2D>().enabled}");

        Touch(forest, "OnTriggerEnter2D", player);
        Show($"Forest with player inside: drawn {forest.GetComponent<TilemapRenderer>().enabled}");
        Touch(forest, "OnTriggerExit2D", player);
        Show($"Forest after: drawn {forest.GetComponent<TilemapRenderer>().enabled}");

        player.transform.position = new Vector3(4, 1, 0);
        Frames(50);
        Show($"HUD: {healthLabel.text}; camera at ({camera.transform.position.x:0.00}, {camera.transform.position.y:0.00}, {camera.transform.position.z:0.00}), minimap at ({mini.transform.position.x}, {mini.transform.position.y}, {mini.transform.position.z})");

        Touch(player, "OnTriggerEnter2D", groundEnd);
        Input.Release(KeyCode.RightArrow);
        Engine.Frame();
        Show($"Fell: {SceneManager.GetActiveScene().name}, SceneIn {PlayerPrefs.GetString("SceneIn")}");
        Tap(KeyCode.R);
        Engine.Frame();
        Show($"R: {SceneManager.GetActiveScene().name}");

        Input.Press(KeyCode.RightArrow);
        Frames(100);
        foreach (var coin in coins)
        {
            Touch(coin, "OnTriggerEnter2D", player);
        }
        Engine.Frame();
        Show($"Coins picked up: {coinsLabel.text}");
        Touch(player, "OnTriggerEnter2D", end);
        Input.Release(KeyCode.RightArrow);
        Frames(2);
        Show($"Level end: back in {SceneManager.GetActiveScene().name}");
        Menu();
        shop.GetComponent<BuyUpgrade>().buyUpgradeHealth();
        Show($"Bought: health {PlayerPrefs.GetInt("HealthPlayer")}, coins {PlayerPrefs.GetInt("CoinsGesamt")}");

        canvas.GetComponent<ButtonHandler>().goTo("Tutorial");
        Engine.Frame();
        Show($"Tutorial at x 0: camera allowed {camera.GetComponent<Camera>().allowed}");
        body = player.GetComponent<Rigidbody2D>();
        Input.Press(KeyCode.RightArrow);
        player.transform.position = new Vector3(2, 0, 0);
        Frames(3);
        Input.Release(KeyCode.RightArrow);
        Show($"Right: velocity x {body.velocity.x}, camera allowed {camera.GetComponent<Camera>().allowed}");
        Input.Press(KeyCode.LeftArrow);
        Frames(3);
        Input.Release(KeyCode.LeftArrow);
        Show($"Left: velocity x {body.velocity.x}, turned by {player.transform.eulerAngles.y}");
        Jump("Jump");
        Jump("Double jump");
        body.velocity = new Vector2(body.velocity.x, -1);
        Jump("Third jump, falling");
        Touch(player, "OnTriggerStay2D", groundTop);
        Jump("On Ground_Top, jump");

        Touch(player, "OnTriggerEnter2D", groundEnd);
        Engine.Frame();
        Show($"Fell: {SceneManager.GetActiveScene().name}, SceneIn {PlayerPrefs.GetString("SceneIn")}");
        retry.GetComponent<ButtonHandler>().goTo("MainMenu");
        Frames(2);
        reset.GetComponent<ButtonHandler>().resetCoins();
        Show($"Best time reset: {best.text}");
        canvas.GetComponent<ButtonHandler>().goTo("Quit");
        Show($"Quit: {Application.quitted}");
    }
}
