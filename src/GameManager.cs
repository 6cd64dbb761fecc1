/*
 * Keeps one persistent music object across scene loads: the first instance is marked
 * DontDestroyOnLoad and later copies destroy themselves. It fades the music volume up and sends
 * Escape or QuitApp from the Main scene to the Credits scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    private AudioSource audioSource;
    private static GameObject instance;

    private bool increasingVolume = true;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();

        // The static reference survives scene loads, so a copy that arrives with a later scene
        // finds it set and is destroyed.
        if(instance == null)
        { 
            instance = gameObject;
            DontDestroyOnLoad(instance);
        }

        else
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        if(audioSource.volume != 1 && increasingVolume == true)
        {
            audioSource.volume = Mathf.Lerp(audioSource.volume, 1, 0.28f * (Time.deltaTime));
            // Lerp only nears 1, so the fade stops once the volume passes 0.9; the != 1 check
            // alone might never end it.
            if(audioSource.volume > 0.9f)
            {
                increasingVolume = false;
            }
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name == "Main")
            {
                SceneManager.LoadScene("Credits");
            }
                
                

        }

    }

    public void QuitApp()
    {
        if (SceneManager.GetActiveScene().name == "Main")
        {
            SceneManager.LoadScene("Credits");
        }

    }

}
