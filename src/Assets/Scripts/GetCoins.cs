/*
 * Shows the stored TimeUsed value in the ausgabe label once, when the scene starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GetCoins : MonoBehaviour
{
    private float timeUsed;
    public Text ausgabe;
    void Start()
    {
        timeUsed = PlayerPrefs.GetFloat("TimeUsed");
        ausgabe.text = $"{timeUsed}";
    }
}
