/*
 * Finds the AudioSource on the object tagged "GameManager" during Awake, then pauses or resumes it
 * from a button while swapping that button's sprite, and sets its volume from a slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buttons : MonoBehaviour {
    public Sprite soundOn;
    public Sprite soundOff;
    public Button soundSwitch;
    AudioSource audioSource;
    /// <summary>
    /// Records the toggle's own state rather than reading the source, starting as playing.
    /// </summary>
    bool isPlaying = true;

    void Awake() {
        audioSource = GameObject.FindGameObjectWithTag("GameManager").GetComponent<AudioSource>();
    }

    public void SoundOnOff() {
        if(audioSource != null) {
            if(isPlaying) {
                soundSwitch.image.sprite = soundOn;
                audioSource.Pause();
                isPlaying = false;
            }else {
                soundSwitch.image.sprite = soundOff;
                audioSource.Play();
                isPlaying = true;
            }
        }
    }

    public void VolumeSlider(float _volume) {
        // Unity keeps AudioSource volume within 0 to 1.
        audioSource.volume = _volume;
    }
}
