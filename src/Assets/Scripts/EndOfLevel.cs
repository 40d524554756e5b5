/*
 * Ends a level once: if the player's run time beats the stored TimeUsed, it becomes the new value
 * and, when a name is set, is sent through updateDatabase rounded to three decimals. The run's
 * coins are then added to CoinsGesamt and MainMenu loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndOfLevel : MonoBehaviour
{
    private bool allowed = true;

    public void OnEnd(GameObject player)
    {
        if (player.CompareTag("Player"))         // Überprüfung eines Highscores
        {
            if (allowed)
            {
                allowed = false;
                float totalTime = player.GetComponent<CharacterController2D>().time;
                string playerName = PlayerPrefs.GetString("name");
                if (totalTime < PlayerPrefs.GetFloat("TimeUsed"))
                {
                    PlayerPrefs.SetFloat("TimeUsed", totalTime);
                    // For example, 12.34567 is sent as 12.346.
                    var decimalTime = decimal.Round((decimal)totalTime, 3);
                    if (playerName != null && playerName != "" && playerName != " ")
                    {
                        GetComponent<updateDatabase>().updateHighscore(playerName, decimalTime.ToString());
                    }
                }
                PlayerPrefs.SetInt("CoinsGesamt", PlayerPrefs.GetInt("CoinsGesamt") + GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCoins>().coins);
                SceneManager.LoadScene("MainMenu");
            } 
        }
    }
}
