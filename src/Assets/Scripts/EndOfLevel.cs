using UnityEngine;
using UnityEngine.SceneManagement;

public class EndOfLevel : MonoBehaviour
{
    private bool allowed = true;

    public void OnEnd(GameObject collision)
    {
        if (collision.CompareTag("Player"))         // Überprüfung eines Highscores
        {
            if (allowed)
            {
                allowed = false;
                float totalTime = collision.GetComponent<CharacterController2D>().time;
                string playerName = PlayerPrefs.GetString("name");
                if (totalTime < PlayerPrefs.GetFloat("TimeUsed"))
                {
                    PlayerPrefs.SetFloat("TimeUsed", totalTime);
                    var decima = decimal.Round((decimal)totalTime, 3);
                    if (PlayerPrefs.GetString("name") != null && PlayerPrefs.GetString("name") != "" && PlayerPrefs.GetString("name") != " ")
                    {
                        string name = PlayerPrefs.GetString("name");
                        GetComponent<updateDatabase>().updateHighscore(name, decima.ToString());
                    }
                }
                PlayerPrefs.SetInt("CoinsGesamt", PlayerPrefs.GetInt("CoinsGesamt") + GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCoins>().coins);
                SceneManager.LoadScene("MainMenu");
            } 
        }
    }
}
