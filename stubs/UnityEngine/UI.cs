// A plain stand-in for the Unity engine: the UI components that the scripts use, without drawing.

namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text = "";
}

public class InputField : MonoBehaviour
{
    public string text = "";
}

public class Button : MonoBehaviour
{
}
