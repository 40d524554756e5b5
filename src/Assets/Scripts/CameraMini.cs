/*
 * Keeps the minimap camera on the x and y of the object tagged Player every frame, at a fixed z of
 * -17.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class CameraMini : MonoBehaviour
{
    void Update()
    {
        transform.position = new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x,       // Mini Map Hilfe
                                         GameObject.FindGameObjectWithTag("Player").transform.position.y, -17);
    }
}
