/*
 * StartCarga plays the shared _IntroMusicCanal2 source only when it has a clip.
 */
using UnityEngine;

public class IntroSoundScript : MonoBehaviour {

    public void StartCarga()
    {
        if (SoundManager._IntroMusicCanal2.clip)
        {
            SoundManager._IntroMusicCanal2.Play();
        }
    }

}
