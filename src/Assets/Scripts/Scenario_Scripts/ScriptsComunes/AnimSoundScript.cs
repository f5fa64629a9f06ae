/*
 * Caches the object's AudioSource in Awake; Play swaps in the given clip and restarts it.
 */
using UnityEngine;

public class AnimSoundScript : MonoBehaviour
{
    protected AudioSource myAudio;

    void Awake()
    {
        myAudio = GetComponent<AudioSource>();
    }

    public void Play(AudioClip clip)
    {
        myAudio.clip = clip;
        myAudio.Play();
    }
}
