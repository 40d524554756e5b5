/*
 * Eases the camera toward the player plus offset each physics step, covering smoothSpeed *
 * fixedDeltaTime of the gap, e.g. 2 * 0.02 = 4% per step. While allowed is false, which
 * PlayerMovement sets at x <= 0, the target x is pinned to 0.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{
    [SerializeField]
    private GameObject player;

    [SerializeField]
    private float smoothSpeed = 2f;

    [SerializeField]
    private Vector3 offset = new Vector3(0f, 0.1f, -10f);

    public bool allowed = true;

    private void FixedUpdate()
    {
        if (allowed)
        {
            Vector3 target = player.transform.position + offset;
            Vector3 smooth = Vector3.Lerp(transform.position, target, smoothSpeed * Time.fixedDeltaTime);
            transform.position = smooth;
        } 
        else 
        {
            Vector3 target = new Vector3(0, player.transform.position.y, player.transform.position.z) + offset;
            Vector3 smooth = Vector3.Lerp(transform.position, target, smoothSpeed * Time.fixedDeltaTime);
            transform.position = smooth;
        }
    }
}
