/*
 * Each Start overwrites the static instance, so GetBasicButtonSound returns the component that
 * started last, or null before any did. The three Play methods each hand one static clip to
 * inherited Play.
 */
using UnityEngine;

public class BasicButtonSounds : AnimSoundScript
{

    public static AudioClip _SoundEntrarVentana;
    public static AudioClip _SoundCerrarVentana;
    public static AudioClip _SoundVolverAtras;
    private static BasicButtonSounds instance = null;

    void Start()
    {
       instance = this;
    }

    public static BasicButtonSounds GetBasicButtonSound()
    {
       return instance;
    }

    public void PlayOpenWindow()
    {
        Play(_SoundEntrarVentana);
    }

    public void PlayCloseWindow()
    {
        Play(_SoundCerrarVentana);
    }

    public void PlayBackWindow()
    {
       Play(_SoundVolverAtras);
    }
}
