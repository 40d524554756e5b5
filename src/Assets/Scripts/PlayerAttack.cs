/*
 * A left click or joystick button 5 swings the sword: the sword appears with its edge collider on,
 * the collider turns off after 0.1 s, and the sword hides after hitTimeMax. No new swing can start
 * before the sword hides.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    [SerializeField]
    private GameObject sword;

    [SerializeField]
    private float hitTimeMax = 0.5f; // Angriff

    private float hitTime;

    /// <summary>
    /// Length of the damage window; every swing resets it to 0.1 whatever hitTimeMax is.
    /// </summary>
    private float fixedDamageTime = 0.1f;

    private bool alreadyInHit;
    void Start()
    {
        hitTime = hitTimeMax;
    }

    void Update()
    {
        if (hitTime <= 0)
        {
            alreadyInHit = false;
            sword.SetActive(false);
        }
        else 
        {
            hitTime -= Time.deltaTime;
        }
        if (fixedDamageTime <= 0)
        {
            sword.GetComponent<EdgeCollider2D>().enabled = false;

        }
        else 
        { 
            fixedDamageTime -= Time.deltaTime;
        }
        if ((Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.JoystickButton5)) && !alreadyInHit)
        {
            actionHit();
            hitTime = hitTimeMax;
            fixedDamageTime = 0.1f;
        }
    }

    private void actionHit() 
    {
        alreadyInHit = true;
        sword.SetActive(true);
        sword.GetComponent<EdgeCollider2D>().enabled = true;
    }
}
