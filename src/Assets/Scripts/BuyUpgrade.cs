/*
 * Spends 500 of the stored CoinsGesamt total to raise the stored HealthPlayer value by 1, and
 * changes nothing when the total is below 500.
 */
using UnityEngine;

public class BuyUpgrade : MonoBehaviour
{
    int costHealth = 500;

    int upgradeHealth = 1;

    public void buyUpgradeHealth()
    {
        int coins = PlayerPrefs.GetInt("CoinsGesamt");
        if (coins >= costHealth)
        {
            PlayerPrefs.SetInt("HealthPlayer", PlayerPrefs.GetInt("HealthPlayer") + upgradeHealth);
            PlayerPrefs.SetInt("CoinsGesamt", coins - costHealth);
        }
        else { Debug.Log("Nicht genug Coins"); }
    }
}
