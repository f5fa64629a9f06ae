/*
 * PlayLucesSound and PlayLucesRojasSound each put one of two static clips on inherited myAudio and
 * play it.
 */
using UnityEngine;

public class LucesAnimSound : AnimSoundScript
{
    public static AudioClip Luces;
    public static AudioClip LucesRojas;

    public void PlayLucesSound()
    {
        myAudio.clip = Luces;
        myAudio.Play();
    }

    public void PlayLucesRojasSound()
    {
        myAudio.clip = LucesRojas;
        myAudio.Play();
    }
}
