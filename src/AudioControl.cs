/*
 * Raises the attached AudioSource's volume toward full every frame, using the source cached in
 * Awake.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{

    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        // Each frame moves the volume a fraction 0.25×deltaTime of the remaining gap toward 1, so
        // it approaches 1 ever more slowly.
        audioSource.volume = Mathf.Lerp(audioSource.volume, 1, 0.25f * (Time.deltaTime));
    }

}
