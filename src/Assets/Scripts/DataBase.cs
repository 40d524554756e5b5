/*
 * Posts a name and a score as form fields to a fixed insert endpoint and sends the request without
 * waiting for or reading a response.
 */
using UnityEngine;
using UnityEngine.Networking;

public class DataBase : MonoBehaviour
{
    string InsertURL = "scores.example/Insert.php";

    public void insertHighscore(string name, string score)
    {
        WWWForm form = new WWWForm();   // Highscore Eintragung
        form.AddField("name", name);
        form.AddField("score", score);
        var webrequest = UnityWebRequest.Post(InsertURL, form);
        webrequest.SendWebRequest();
    }
}
