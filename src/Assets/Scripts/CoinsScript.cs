/*
 * Acts as a collectible coin: the first trigger contact with a Player-tagged collider credits
 * value to that player's PlayerCoins and destroys the coin. Until then it turns rotateBy degrees
 * about y every updateTimeMax seconds of physics time.
 */
using UnityEngine;

public class CoinsScript : MonoBehaviour
{
    [SerializeField]
    private GameObject player;
    
    [SerializeField]
    private int value;

    [SerializeField]
    private float updateTimeMax;

    [SerializeField]
    private int rotateBy;

    private float updateTime;

    bool allowed = true;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        updateTime = updateTimeMax;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player")) 
        {
            if (allowed) 
            {
                // Destroy takes effect at the end of the frame, so this flag stops a second enter
                // in the same frame from paying twice.
                allowed = false;
                player.GetComponent<PlayerCoins>().playerCollectCoin(value);
                Destroy(gameObject);
            } 
        }
    }

    private void FixedUpdate()
    {
        if(updateTime <= 0) 
        {
            transform.Rotate(new Vector3(0, rotateBy, 0));          // Drehung der Coins im Tutorial Level
            updateTime = updateTimeMax;
        }
        else 
        {
            updateTime -= Time.fixedDeltaTime;
        }
    }
}
