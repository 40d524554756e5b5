/*
 * Posts a name and a score as form fields to a fixed update endpoint without waiting for a
 * response; EndOfLevel calls it with a new best time rounded to three decimals.
 */
using UnityEngine;
using UnityEngine.Networking;

public class updateDatabase : MonoBehaviour
{
    string UpdateURLWEB = "scores.example/Update.php";
    string UpdateURLPC = "testscores.example/Update.php";
    public void updateHighscore(string name, string score)
    {

        WWWForm form = new WWWForm();       // Speichert neuen Highscore
        form.AddField("name", name);
        form.AddField("score", score);
        var webrequest = UnityWebRequest.Post(UpdateURLPC, form);
        webrequest.SendWebRequest();
    }
}
