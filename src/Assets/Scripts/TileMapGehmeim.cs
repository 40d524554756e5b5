/*
 * Hides this tilemap while a Player-tagged collider is inside its trigger and shows it again on
 * exit. Only the renderer is switched, so the tilemap's colliders keep working while it is hidden.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class TileMapGehmeim : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))                                                    // Wald geht aus wenn Player darin ist
        {
            gameObject.GetComponent<TilemapRenderer>().enabled = false;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            gameObject.GetComponent<TilemapRenderer>().enabled = true;
        }
    }
}
