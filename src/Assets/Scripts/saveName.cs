/*
 * Fills the input with the stored name on start; onClick saves the typed name in lower case under
 * the name preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class saveName : MonoBehaviour
{
    public InputField input; // Name Eintragung
    void Start()
    {
        input.text = PlayerPrefs.GetString("name");
    }
    public void onClick()
    {
        Debug.Log(input.text);
        PlayerPrefs.SetString("name", input.text.ToLower());
    }
}
