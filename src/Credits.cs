/*
 * Plays a thanks-then-about credits sequence from a coroutine started in Awake, then quits the
 * application. Escape jumps from the thanks text to the about text, or quits if the about text is
 * already showing. Any touch quits at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{

    public GameObject thanksScreen, thanksText, aboutText;
    public Animator animTy;
    public float about_WaitTime = 6f;

    private void Awake()
    {
        StartCoroutine(ThanksScreen());
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The scene-name check applies only to this branch; the quit branch needs only the
            // about text to be active.
            if (SceneManager.GetActiveScene().name == "Credits" && aboutText.activeSelf == false)
            {
                thanksText.SetActive(false);
                aboutText.SetActive(true);
                animTy.Play("thanks about");
            }
            else if (aboutText.activeSelf == true)
            {
                Application.Quit();
            }
        }

        if (Input.touchCount > 0)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// With the default wait, the sequence runs 6.4 + 2 + 1 + 6 + 2 + 1.5 = 18.9 seconds before
    /// quitting.
    /// </summary>
    IEnumerator ThanksScreen()
    {

        thanksText.SetActive(true);
        animTy.Play("thanks fading in");
        yield return new WaitForSeconds(6.4f);
        animTy.Play("thanks fading out");
        yield return new WaitForSeconds(2f);
        thanksText.SetActive(false);
        yield return new WaitForSeconds(1f);
        
        aboutText.SetActive(true);
        animTy.Play("thanks about");
        yield return new WaitForSeconds(about_WaitTime);
        animTy.Play("thanks about out");
        yield return new WaitForSeconds(2f);
        aboutText.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        Application.Quit();

    }

}
