// Stand-in for part of the Unity engine, written for this project: AudioSource and AudioClip. Nothing is heard:
// Play prints "Audio <path>: <clip>", and a playing source plays on (the clips are blank) until Stop or Pause.
namespace UnityEngine;

public class AudioClip : Object
{
    public AudioClip(string name) { this.name = name; }
}

public class AudioSource : Behaviour
{
    bool paused;

    public AudioClip clip { get; set; }
    public bool loop { get; set; }
    public float volume { get; set; } = 1;
    public bool mute { get; set; }
    public bool isPlaying { get; private set; }

    public void Play()
    {
        if (!enabled || !gameObject.activeInHierarchy)
        {
            Host.Print($"Warning: Can not play a disabled audio source ({Host.PathOf(gameObject)})");
            return;
        }
        isPlaying = true;
        paused = false;
        Host.Show($"Audio {Host.PathOf(gameObject)}: {(clip ? clip.name : "(no clip)")}");
    }

    public void Stop() { isPlaying = paused = false; }
    public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
    public void UnPause() { if (paused) { paused = false; isPlaying = true; } }

    // Disabling the source or deactivating its object stops it (Unity).
    internal override void Toggled(bool running) { if (!running) Stop(); }
}
