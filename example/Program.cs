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

    /// <summary>
    /// The first frame builds the queued scene and runs Start and Update; the second lets any
    /// coroutine started in that frame take its next step, because Coroutine.Tick skips the frame
    /// in which a coroutine was started.
    /// </summary>
    private static void Menu()
    {
        Frames(2);
        // Each highscore entry in the list label ends with a blank line, as in the test's "dora
        // 4.5\n\n", so the entries are joined onto one line here.
        Show($"{SceneName}: best time {best.text}, {total.text}, health {PlayerPrefs.GetInt("HealthPlayer")}, highscores: {list.text.Replace("\n\n", "; ")}");
    }

    public static void Main()
    {
        // Must come before the first frame, because SceneManager builds a scene by looking its
        // name up in Engine.scenes, and a name that is not registered throws KeyNotFoundException.
        Register();
        SceneManager.LoadScene("MainMenu");
        Menu();
        nameField.GetComponent<InputField>().text = "Anna";
        // The Button here has no click event, so the handler is called directly once the text is
        // set as a player would type it.
        nameButton.GetComponent<saveName>().onClick();
        Show($"Name saved: {PlayerPrefs.GetString("name")}");
        shop.GetComponent<BuyUpgrade>().buyUpgradeHealth();
        canvas.GetComponent<ButtonHandler>().loadingScreen("Level1");
        // Engine.Frame performs the load before the condition is checked again, so the loop ends
        // in the first frame of Level1.
        for (string shown = ""; SceneName == "MainMenu"; Engine.Frame())
        {
            // Comparing with the last reading prints 1% and 99% once each, even while the label
            // stays on one of them for several frames.
            if (loading.text != shown && (loading.text == "1%" || loading.text == "99%"))
            {
                Show($"Loading: {loading.text}");
            }
            shown = loading.text;
        }

        // Fetched only now, because the load cleared GameObject.all and Level1 put a new object
        // into the static player field.
        var body = player.GetComponent<Rigidbody2D>();
        var animator = player.GetComponent<Animator>();
        Input.Press(KeyCode.LeftArrow);
        Frames(5);
        Input.Release(KeyCode.LeftArrow);
        Show($"{SceneName}, left: velocity x {body.velocity.x}, scale x {player.transform.localScale.x}, running {animator.GetBool("isRunning")}");
        Input.Press(KeyCode.RightArrow);
        Land(feet, ground);
        // Interpolation holes are evaluated left to right, so the three jumps happen in order; the
        // test expects two jumps after landing and a third that is refused, which Jump reports as
        // -1.
        Show($"Right: jump, velocity y {Jump(body)}, double jump {Jump(body)}, third jump {Jump(body)}, scale x {player.transform.localScale.x}");
        Frames(3);
        Land(feet, ground);
        Show($"Landed: jumping {animator.GetBool("isJumping")}, jump again {Jump(body)}");
        var edge = sword.GetComponent<EdgeCollider2D>();
        Tap(KeyCode.Mouse0);
        Show($"Sword hit: shown {sword.activeSelf}, collider {edge.enabled}");
        Frames(30);
        Show($"30 frames later: shown {sword.activeSelf}, collider {edge.enabled}");
        Touch(forest, "OnTriggerEnter2D", player);
        Show($"Forest drawn with the player inside: {forest.GetComponent<TilemapRenderer>().enabled}");
        Touch(forest, "OnTriggerExit2D", player);
        Show($"Forest drawn after: {forest.GetComponent<TilemapRenderer>().enabled}");
        // Positions are set by hand because Rigidbody2D here only stores a velocity; the cameras
        // approach the player over many frames (the test waits 300 for them to settle), hence two
        // decimals.
        player.transform.position = new Vector3(4, 1, 0);
        Frames(50);
        var view = camera.transform.position;
        Show($"{healthLabel.text}; camera at ({view.x:0.00}, {view.y:0.00}, {view.z:0.00}), minimap at ({mini.transform.position.x}, {mini.transform.position.y}, {mini.transform.position.z})");
        Touch(player, "OnTriggerEnter2D", groundEnd);
        Input.Release(KeyCode.RightArrow);
        Engine.Frame();
        Show($"Fell: {SceneName}, SceneIn {PlayerPrefs.GetString("SceneIn")}");
        Tap(KeyCode.R);
        Engine.Frame();
        Show($"R: {SceneName}");

        Input.Press(KeyCode.RightArrow);
        Frames(100);
        foreach (var coin in coins)
        {
            Touch(coin, "OnTriggerEnter2D", player);
        }
        Show($"Coins picked up: {coinsLabel.text}");
        // The tests show that reaching the end banks the coins in CoinsGesamt and loads MainMenu,
        // which Menu's frames then build.
        Touch(player, "OnTriggerEnter2D", end);
        Input.Release(KeyCode.RightArrow);
        Menu();
        // The upgrade costs 500: the test goes from 600 coins to 100 and from health 0 to 1, while
        // 499 coins are refused.
        shop.GetComponent<BuyUpgrade>().buyUpgradeHealth();
        Show($"Bought: health {PlayerPrefs.GetInt("HealthPlayer")}, coins {PlayerPrefs.GetInt("CoinsGesamt")}");

        canvas.GetComponent<ButtonHandler>().goTo("Tutorial");
        Engine.Frame();
        body = player.GetComponent<Rigidbody2D>();
        Show($"{SceneName} at x 0: camera allowed {camera.GetComponent<Camera>().allowed}");
        Input.Press(KeyCode.LeftArrow);
        player.transform.position = new Vector3(2, 0, 0);
        Frames(3);
        Input.Release(KeyCode.LeftArrow);
        Show($"Left to x 2: velocity x {body.velocity.x}, turned by {player.transform.eulerAngles.y}, camera allowed {camera.GetComponent<Camera>().allowed}");
        Show($"Jump, velocity y {Jump(body)}, double jump {Jump(body)}, third jump {Jump(body)}");
        // Ground_Top is untilted here, so the contact lets the player jump; the test refuses the
        // jump at a tilt of 60 degrees.
        Touch(player, "OnTriggerStay2D", groundTop);
        Show($"On Ground_Top: jump {Jump(body)}");
        Touch(player, "OnTriggerEnter2D", groundEnd);
        Engine.Frame();
        Show($"Fell: {SceneName}, SceneIn {PlayerPrefs.GetString("SceneIn")}");
        retry.GetComponent<ButtonHandler>().goTo("MainMenu");
        Menu();
        reset.GetComponent<ButtonHandler>().resetCoins();
        Show($"Best time reset: {best.text}");
        // goTo("Quit") sets Application.quitted at once, without waiting for a frame.
        canvas.GetComponent<ButtonHandler>().goTo("Quit");
        Show($"Quit: {Application.quitted}");
    }
}
