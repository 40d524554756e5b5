using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GetCoins : MonoBehaviour
{
    private float coins;
    public Text ausgabe;
    void Start()
    {
        coins = PlayerPrefs.GetFloat("TimeUsed");
        ausgabe.text = $"{coins}";
    }
}
