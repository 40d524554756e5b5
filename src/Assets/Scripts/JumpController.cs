/*
 * Works as the player's ground sensor: while it touches a Ground-tagged collider with a contact
 * normal pointing up, it calls SetGrounded once. It then stays off until CharacterController2D
 * sets allowed again 0.05 s after a jump.
 */
using UnityEngine;

public class JumpController : MonoBehaviour
{
    [SerializeField]
    private GameObject player;

    public bool allowed = true;

    private void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.collider.CompareTag("Ground")) 
        {
            foreach (ContactPoint2D contact in collision.contacts)
            {
                if (contact.normal.y > 0)
                {
                    if (allowed)
                    {
                        allowed = false;
                        player.GetComponent<CharacterController2D>().SetGrounded();
                    }
                }
            }
        }
    }
}
