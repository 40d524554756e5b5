using UnityEngine;
using UnityEngine.Networking;

public class updateDatabase : MonoBehaviour
{
    string InsertURLUpWEB = "scores.example/Update.php";
    string InsertURLUpPC = "testscores.example/Update.php";
    public void updateHighscore(string name, string score)
    {

        WWWForm form = new WWWForm();       // Speichert neuen Highscore
        form.AddField("name", name);
        form.AddField("score", score);
        var webrequest = UnityWebRequest.Post(InsertURLUpPC, form);
        webrequest.SendWebRequest();
    }
}
