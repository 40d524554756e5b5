/*
 * Loads health from the HealthPlayer preference, writing maxHealth there when it reads 0, and
 * lowers health on playerGetAttacked. Every frame, Update writes the player's elapsed time,
 * rounded to three decimals, to the same label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    [SerializeField]
    private int maxHealth;

    private float health;

    [SerializeField]
    private Text healthLabel;

    private float time;

    private void Update()
    {
        time = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController2D>().time;
        var decimalTime = decimal.Round((decimal)time, 3);
        healthLabel.text = $"Time: {decimalTime}";
    }
    void Start()
    {
        if (PlayerPrefs.GetInt("HealthPlayer") == 0)
        {
            PlayerPrefs.SetInt("HealthPlayer", maxHealth);
            health = PlayerPrefs.GetInt("HealthPlayer");
        }
        else
        {
            health = PlayerPrefs.GetInt("HealthPlayer");
        }
        healthLabel.text = $"Health: {health}";
    }

    public void playerGetAttacked(float damage) 
    {
        // Hits land only while health is positive; e.g. 1 minus 3 leaves -2, and later hits are
        // ignored.
        if (health > 0) 
        {
            health -= damage;
            healthLabel.text = $"Health: {health}";
        }
    }

}
