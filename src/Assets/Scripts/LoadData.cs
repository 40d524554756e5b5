/*
 * Downloads a leaderboard as text when the scene starts and again about every 7.5 seconds. Each
 * '|'-separated entry is written to the label, followed by a blank line.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadData : MonoBehaviour
{
    [SerializeField]
    private Text text;

    private float updateTime = 7.5f;

    private string SelectURLWEB = "scores.example/Select.php";
    private string SelectURLPC = "testscores.example/Select.php";

    public string[] splitted;

    public IEnumerator Start()
    {
        WWW data = new WWW(SelectURLPC);     //  Lädt die Daten in ein Array
        yield return data;
        // The label is cleared only after the download finishes, so the old list stays visible
        // while waiting.
        text.text = "";

        string[] fDataString = data.text.Split(new char[] { '|' });
        // The loop stops before the last piece, which drops the empty tail after a closing '|';
        // e.g. "a|b|" splits into a, b and an empty string, and only a and b are shown.
        for (int i = 0; i < fDataString.Length - 1; i++)
        {
            text.text += fDataString[i] + "\n\n";
        }
    }

    private void Update()
    {
        if (updateTime <= 0) 
        {
            loadData();
            updateTime = 7.5f;
        } 
        else 
        {
            updateTime -= Time.deltaTime;
        }
    }

    public IEnumerator data() 
    {
        WWW data = new WWW(SelectURLPC);     //  Lädt die Daten in ein Array
        yield return data;
        text.text = "";

        string[] fDataString = data.text.Split(new char[] { '|' });
        for (int i = 0; i < fDataString.Length - 1; i++)
        {
            text.text += fDataString[i] + "\n\n";
        }
    }

    public void loadData() 
    {
        StartCoroutine(data());
        StopCoroutine(data());
    }
}
