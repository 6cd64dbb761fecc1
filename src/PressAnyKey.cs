/*
 * Loads the Main scene on the first frame in which any key is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PressAnyKey : MonoBehaviour
{
    private void Update()
    {
        if(Input.anyKeyDown)
        {
            SceneManager.LoadScene("Main");
        }
    }
}
