// A plain stand-in for the Unity engine: a tilemap renderer that draws nothing.

namespace UnityEngine.Tilemaps;

public class TilemapRenderer : Behaviour
{
}
