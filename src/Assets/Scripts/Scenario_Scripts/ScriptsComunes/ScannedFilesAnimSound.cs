/*
 * Plays the static _SoundAnimacionScannedFile once through inherited myAudio when the component
 * starts.
 */
using UnityEngine;

public class ScannedFilesAnimSound : AnimSoundScript
{
    public static AudioClip _SoundAnimacionScannedFile;

    void Start()
    {
        myAudio.clip = _SoundAnimacionScannedFile;
        myAudio.Play();
    }
}
