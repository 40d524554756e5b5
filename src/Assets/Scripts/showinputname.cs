/*
 * Enables the name input and its button components only when the stored name is empty or a single
 * space, and disables both otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class showinputname : MonoBehaviour
{
    public InputField ip;
    public Button text;
    void Start()
    {
        if (PlayerPrefs.GetString("name") == null || PlayerPrefs.GetString("name") == "" || PlayerPrefs.GetString("name") == " ") // wenn kein Name,muss Namen eingeben
        {
            ip.enabled = true;
            text.enabled = true;
        }
        else { ip.enabled = false; text.enabled = false; }
    }
}
