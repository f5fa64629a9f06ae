/*
 * Keeps one static instance: the first component to run Start claims it and later ones destroy
 * their own component. GetMegaGlitchSound returns null until then, and Launch forwards a clip to
 * inherited Play.
 */
using UnityEngine;

public class MegaGlitchSound : AnimSoundScript {

    public static AudioClip GlitchDespertar = null;
    public static AudioClip GlitchDespertar2;

    private static MegaGlitchSound instance;

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        } else
        {
            Destroy(this);
        }
    }

    public static MegaGlitchSound GetMegaGlitchSound()
    {
        return instance;
    }

    public void Launch(AudioClip clip)
    {
        Play(clip);
    }
}
