/*
 * Turns on the intro screen one second after a key press; each press schedules another delayed
 * call.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{

    public GameObject introScreen;

    private void Update()
    {
        
        if(Input.anyKeyDown)
        {
            Invoke("IntroScreen", 1f);
        }
        
    }
    
    private void IntroScreen()
    {
        introScreen.SetActive(true);
    }

}
