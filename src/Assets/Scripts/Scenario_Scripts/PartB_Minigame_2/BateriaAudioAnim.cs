/*
 * Scan plays _SoundScannerBarrido and ScanBucle plays _SoundScannerIdle through inherited myAudio;
 * the static clips are shared by all instances.
 */
using UnityEngine;

public class BateriaAudioAnim : AnimSoundScript
{
    public static AudioClip _SoundScannerBarrido;
    public static AudioClip _SoundScannerIdle;

    public void Scan()
    {
        myAudio.clip = _SoundScannerBarrido;
        myAudio.Play();
    }

    public void ScanBucle()
    {
        myAudio.clip = _SoundScannerIdle;
        myAudio.Play();
    }
}
