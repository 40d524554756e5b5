/*
 * Holds the coins gathered in the current run and mirrors the count in a label; EndOfLevel adds
 * this count to the stored total.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCoins : MonoBehaviour
{
    public int coins;

    [SerializeField]
    private Text coinsLabel;

    void Start()
    {
        coinsLabel.text = $"Coins: {coins}";
    }

    public void playerCollectCoin(int value)        // Player sammelt einen Coin
    {
        coins += value;
        coinsLabel.text = $"Coins: {coins}";
    }
}
