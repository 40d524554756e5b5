// The host's part of Unity: builds each scene in code, with the scripts attached
// and their fields set as the scene files would set them.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// The static fields point at the objects of the last scene built; each builder reassigns them, so
/// a reference kept across a scene change leads to an object no longer in GameObject.all.
/// </summary>
public static class Scenes
{
    public static GameObject canvas, loadingCamera, reset, nameField, nameButton, shop, retry;
    public static GameObject player, feet, sword, ground, end, groundEnd, groundTop, forest, camera, mini;
    public static GameObject[] coins;
    public static Text best, total, list, loading, coinsLabel, healthLabel;

    public static string SceneName => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Calling it again only overwrites the same four entries, so each test can call it.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["DeathScene"] = DeathScene;
        Engine.scenes["Level1"] = Level1;
        Engine.scenes["Tutorial"] = Tutorial;
    }

    // Setzt ein Feld wie der Inspector
    private static T Set<T>(T target, string field, object value)
    {
        // Looks the field up on the static type T, private fields included, and returns the target
        // so that calls nest: Set(Set(c, "a", 1), "b", 2) sets a, then b. A misspelled name makes
        // GetField return null, and the call throws NullReferenceException.
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    private static GameObject Make(string name, string tag = "Untagged")
    {
        var o = new GameObject(name);
        o.tag = tag;
        // Every object gets a plain Collider2D for Touch and Land to hand on; the sword also gets
        // an EdgeCollider2D and must be asked for that type, since GetComponent<Collider2D>
        // returns the first one added.
        o.AddComponent<Collider2D>();
        return o;
    }

    private static Text Label(string name)
    {
        return Make(name).AddComponent<Text>();
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    // Eine Taste für einen Frame
    public static void Tap(KeyCode key)
    {
        // Press adds the key to both sets, and the frame clears the down set at its end, so
        // GetKeyDown is true for exactly this frame; Release then drops the key from held.
        Input.Press(key);
        Engine.Frame();
        Input.Release(key);
    }

    // Was die Physik meldet: other berührt who
    public static void Touch(GameObject who, string message, GameObject other)
    {
        who.SendMessage(message, other.GetComponent<Collider2D>());
    }

    public static void Land(GameObject who, GameObject on)
    {
        // A single contact with its normal pointing up, as if who rested on top of on.
        var contact = new ContactPoint2D { normal = Vector2.up };
        who.SendMessage("OnCollisionStay2D", new Collision2D { collider = on.GetComponent<Collider2D>(), contacts = new[] { contact } });
    }

    // Springt beim Fallen: die Geschwindigkeit nach oben danach
    public static float Jump(Rigidbody2D body)
    {
        // A downward velocity of -1 is set first, so -1 coming back means no jump happened; one
        // more frame runs after the Space frame before the value is read.
        body.velocity = new Vector2(body.velocity.x, -1);
        Tap(KeyCode.Space);
        Engine.Frame();
        return body.velocity.y;
    }

    private static void MainMenu()
    {
        canvas = Make("MainCanvas", "MainCanvas");
        loadingCamera = Make("LoadingCamera");
        loadingCamera.SetActive(false);
        loading = Label("LoadingText");
        // The inner call sets loadingTimeMax and the outer one sets the label that the counter
        // writes to.
        Set(Set(loading.gameObject.AddComponent<Loading>(), "loadingTimeMax", 0.1f), "text", loading);
        Set(Set(canvas.AddComponent<ButtonHandler>(), "camera", loadingCamera), "text", loading);
        canvas.AddComponent<DataBase>();
        best = Label("BestTime");
        best.gameObject.AddComponent<GetCoins>().ausgabe = best;
        reset = Make("ResetButton");
        Set(reset.AddComponent<ButtonHandler>(), "text", best);
        total = Label("Coins");
        total.gameObject.AddComponent<WriteCoins>().text = total;
        nameField = Make("NameField");
        var input = nameField.AddComponent<InputField>();
        nameButton = Make("NameButton");
        nameButton.AddComponent<saveName>().input = input;
        var show = nameField.AddComponent<showinputname>();
        show.ip = input;
        // The test expects this Button and the input field to be enabled only while no name is
        // stored.
        show.text = nameButton.AddComponent<Button>();
        shop = Make("ShopButton");
        shop.AddComponent<BuyUpgrade>();
        list = Label("Highscores");
        Set(list.gameObject.AddComponent<LoadData>(), "text", list);
    }

    private static void DeathScene()
    {
        retry = Make("Retry");
        // With no fields set, goTo() without a name goes back to the scene stored in SceneIn, as
        // the restart test shows.
        retry.AddComponent<ButtonHandler>();
        retry.AddComponent<RestartScene>();
    }

    private static void Level1()
    {
        // Engine.Frame visits objects in creation order and scripts in the order they were added,
        // so the player's scripts run before those of the feet, sword and camera.
        player = Make("Player", "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        feet = Make("Bottom");
        Set(feet.AddComponent<JumpController>(), "player", player);
        Set(Set(Set(player.AddComponent<CharacterController2D>(), "moveSpeed", 5f), "jumpForce", 65f), "bottom", feet);
        coinsLabel = Label("CoinsLabel");
        Set(player.AddComponent<PlayerCoins>(), "coinsLabel", coinsLabel);
        healthLabel = Label("HealthLabel");
        Set(Set(player.AddComponent<PlayerHealth>(), "maxHealth", 3), "healthLabel", healthLabel);
        sword = Make("Sword");
        sword.AddComponent<EdgeCollider2D>();
        // Inactive from the start: Engine.Frame skips inactive objects, and FindGameObjectWithTag
        // does not return them.
        sword.SetActive(false);
        Set(player.AddComponent<PlayerAttack>(), "sword", sword);
        ground = Make("Ground", "Ground");
        coins = new[] { Make("Coin"), Make("Coin") };
        foreach (var coin in coins)
        {
            // At 0.02 s a frame, 8 frames take 0.16 s, past one updateTimeMax of 0.1, and the test
            // finds the coin turned once, by 90 degrees.
            Set(Set(Set(coin.AddComponent<CoinsScript>(), "value", 250), "updateTimeMax", 0.1f), "rotateBy", 90);
        }
        end = Make("End", "end");
        end.AddComponent<EndOfLevel>();
        end.AddComponent<updateDatabase>();
        groundEnd = Make("GroundEnd", "Ground_End");
        forest = Make("Forest");
        forest.AddComponent<TilemapRenderer>();
        forest.AddComponent<TileMapGehmeim>();
        camera = Make("Main Camera");
        Set(camera.AddComponent<Camera>(), "player", player);
        mini = Make("MiniCamera");
        mini.AddComponent<CameraMini>();
    }

    private static void Tutorial()
    {
        player = Make("Player", "Player");
        player.AddComponent<Rigidbody2D>();
        camera = Make("Main Camera");
        Set(camera.AddComponent<Camera>(), "player", player);
        // The Animator is added while the arguments are evaluated, so it comes after
        // PlayerMovement in the component list.
        Set(Set(player.AddComponent<PlayerMovement>(), "camera", camera), "animator", player.AddComponent<Animator>());
        groundTop = Make("GroundTop", "Ground_Top");
        groundTop.transform.position = new Vector3(3, -1, 0);
        groundEnd = Make("GroundEnd", "Ground_End");
    }
}
