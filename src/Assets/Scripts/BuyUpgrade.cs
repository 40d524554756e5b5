using UnityEngine;

public class BuyUpgrade : MonoBehaviour
{
    int costHealth = 500;

    int upgradHealth = 1;

    public void buyUpgradeHealth()
    {
        int coins = PlayerPrefs.GetInt("CoinsGesamt");
        if (coins >= costHealth)
        {
            PlayerPrefs.SetInt("HealthPlayer", PlayerPrefs.GetInt("HealthPlayer") + upgradHealth);
            PlayerPrefs.SetInt("CoinsGesamt", coins - costHealth);
        }
        else { Debug.Log("Nicht genug Coins"); }
    }
}
