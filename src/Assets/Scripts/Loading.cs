/*
 * Shows fake load progress once start is set: each time the timer runs out, it displays the count
 * as a percentage, adds one and restarts the timer. It loads sceneUse when the count reaches 100,
 * so the last value shown is 99%.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    [SerializeField]
    private float loadingTimeMax;

    public string sceneUse;

    private int prozent = 1;

    private float loadingTime;

    [SerializeField]
    private UnityEngine.UI.Text text;

    public bool start = false;

    private void Start()
    {
        loadingTime = loadingTimeMax;   
    }

    private void Update()
    {
        if(start) 
        {
            if (loadingTime > 0)            // Timer bis Level geladen wird
            {
                loadingTime -= Time.deltaTime;
            }
            else
            {
                text.text = $"{prozent}%";
                prozent++;
                // The int overload returns 1 to 9, so each step is 0.01 to 0.09 s shorter than
                // loadingTimeMax.
                float random = Random.Range(1, 10);
                random /= 100;
                loadingTime = loadingTimeMax - random;
            }

            if (prozent == 100)
            {
                SceneManager.LoadScene(sceneUse);
            }
        }
    }
}
