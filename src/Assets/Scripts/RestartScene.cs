using UnityEngine;

public class RestartScene : MonoBehaviour
{
    private void Update()
    {
        // Reloads the scene stored in SceneIn, or quits if it holds "Quit".
        if (Input.GetKey(KeyCode.R)) // Neustart der Scene bei Tastendruck "R"
        {
            GetComponent<ButtonHandler>().goTo();
        }
    }
}
