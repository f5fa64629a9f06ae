/*
 * Registers itself by object name with Manager._SoundManager on Start; SetAudioClip replaces its
 * AudioSource clip.
 */
using UnityEngine;

public class SceneObjectsAudioScript : MonoBehaviour {

	void Start ()
    {
        Manager._SoundManager.TakeSceneAudioSources(this.name, this);
	}

    public void SetAudioClip(AudioClip newClip)
    {
        this.GetComponent<AudioSource>().clip = newClip;
    }
}
