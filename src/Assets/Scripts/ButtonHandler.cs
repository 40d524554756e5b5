/*
 * Sends UI buttons to a scene or to quitting, and starts a loading screen by hiding the
 * MainCanvas-tagged object and handing the target scene to the Loading component on the label. It
 * also seeds and resets TimeUsed, the best time that EndOfLevel compares finished runs against.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject camera;

    [SerializeField]
    private UnityEngine.UI.Text text;

    private Scene sceneSave;

    void Start()
    { 
        // A missing key reads as 0, so the first run starts from 1000000 and any lower finished
        // time replaces it.
        if (PlayerPrefs.GetFloat("TimeUsed") == 0) 
        {
            PlayerPrefs.SetFloat("TimeUsed", 1000000);
        }
    }
    public void goTo()
    {
        string sceneName = PlayerPrefs.GetString("SceneIn");
        if(sceneName.Equals("Quit")) 
        {
            Application.Quit();
        } 
        else 
        {
            SceneManager.LoadScene(sceneName);
        }
    }

    // Überlädt Funktion
    public void goTo(string sceneTo)
    {
        if (sceneTo.Equals("Quit"))
        {
            Application.Quit();
        }
        else
        {
            SceneManager.LoadScene(sceneTo);
        }
    }

    public void loadingScreen(string level)
    {
        GameObject.FindGameObjectWithTag("MainCanvas").SetActive(false);
        camera.SetActive(true);
        text.GetComponent<Loading>().sceneUse = level;
        text.GetComponent<Loading>().start = true;
    }

    public void resetCoins() 
    {
        PlayerPrefs.SetFloat("TimeUsed", 1000000);
        text.text = $"{PlayerPrefs.GetFloat("TimeUsed")}";
    }
}
