/*
 * The last component to run Start becomes the static instance returned by
 * GetNotificationClarisseAudio; PlayNotify puts _SoundNotificacion on inherited myAudio and plays
 * it.
 */
using UnityEngine;

public class NotificationClarisseAudio : AnimSoundScript
{

    public static AudioClip _SoundNotificacion;
    private static NotificationClarisseAudio instance;

    void Start()
    {
        instance = this;
    }

    public static NotificationClarisseAudio GetNotificationClarisseAudio()
    {
        return instance;
    }

    public void PlayNotify()
    {
        myAudio.clip = _SoundNotificacion;
        myAudio.Play();
    }
}
