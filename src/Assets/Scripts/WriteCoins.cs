/*
 * Shows the stored CoinsGesamt total in the label once, at scene start.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteCoins : MonoBehaviour
{
    public Text text;
    void Start()
    {
        text.text = $"Coins: {PlayerPrefs.GetInt("CoinsGesamt")}";
    }
}
