/*
 * Collects power from up to three beams, shows it as a stepped bar with a percentage, and signals
 * the win when the total reaches exactly 100. Each beam calls SetPowerReceptor on every physics
 * step while it reaches this receptor. The first call of a streak adds that beam's power and plays
 * sounds. Each call also postpones a CheckLaser callback by 0.2 s, so the power is removed only
 * after the beam has been absent that long. WinState sets the shared win flags and cancels pending
 * checks, so the winning total stays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PowerReceptor: AnimSoundScript
{
    public static AudioClip _SoundAciertoLaser = null;
    public static AudioClip _SoundSonidoIncrementandoLaser;
    private AudioSource _IncrementoAudioSource;
    public static bool StopPower;
    /// <summary>
    /// Static: once WinState sets it, every instance ignores further hits.
    /// </summary>
    public static bool win;
    public float Power;
    public GameObject[] PowerBarArray;
    public Text PowerText;
    /// <summary>
    /// n counts the bars lit in the current pass; i is the bar cursor shared by both loops of the
    /// coroutine.
    /// </summary>
    private int n;
    private int i = 1;

    private readonly WaitForFixedUpdate waitFrame = new WaitForFixedUpdate();
    private readonly WaitForSeconds waitSec = new WaitForSeconds(0.1f);

    /// <summary>
    /// Per-beam flags and the power each beam added, so exactly that amount is subtracted when the
    /// beam leaves.
    /// </summary>
    private bool Laser1, Laser2, Laser3;
    int LaserPower1, LaserPower2, LaserPower3;
    private bool IncrementoSoundPaused;

    void Start()
    {
        // The rising sound plays on the first child's AudioSource, separate from myAudio, which
        // plays the hit sound.
        _IncrementoAudioSource = transform.GetChild(0).GetComponent<AudioSource>();
    }

    public void LaunchPowerBar()
    {
        StartCoroutine(ChargePowerBar());
    }

    /// <summary>
    /// Bar i (counting from 1) lights when 12.5 * i &lt;= Power, with a 0.1 s wait per lit bar;
    /// then the bars above n switch off from the top. With Power 50 and nine bars, bars 1 to 4
    /// light and bars 8 down to 5 go off. Index 0 is never changed.
    /// </summary>
    IEnumerator ChargePowerBar()
    {
        while (!StopPower)
        {
            n = 0;
            i = 1;
            while(i < PowerBarArray.Length)
            {
                if (12.5f * i <= Power)
                {
                    n++;
                    PowerBarArray[i].SetActive(true);
                    yield return waitSec;
                }
                i++;
            }
            i = PowerBarArray.Length-1;
            while (i > n)
            {
                PowerBarArray[i].SetActive(false);
                yield return waitSec;
                i--;
            }

            PowerText.text = (int)Power + "%";
            yield return waitFrame;
        }
    }

    /// <summary>
    /// Runs 0.2 s after beam 1's last hit: removes its stored power and stops the rising sound, so
    /// the next start plays it from the beginning.
    /// </summary>
    void CheckLaser1()
    {
        Laser1 = false;
        Power -= LaserPower1;
        _IncrementoAudioSource.Stop();
        IncrementoSoundPaused = false;
    }

    void CheckLaser2()
    {
        Laser2 = false;
        Power -= LaserPower2;
        _IncrementoAudioSource.Stop();
        IncrementoSoundPaused = false;
    }

    void CheckLaser3()
    {
        Laser3 = false;
        Power -= LaserPower3;
        _IncrementoAudioSource.Stop();
        IncrementoSoundPaused = false;
    }

    public void SetPowerReceptor(int id, int powerLaser)
    {
        if (!win)
        {
            switch (id)
            {
                case 1:

                    if (!Laser1)
                    {
                        myAudio.clip = _SoundAciertoLaser;
                        myAudio.Play();
                        Laser1 = true;
                        LaserPower1 = powerLaser;
                        Power += powerLaser;
                    
                        Invoke("StartIncrementoSound", 0.1f);
                        
                        // Exact float equality, so the total must land on 100, as with 50 + 50.
                        // Returning skips scheduling the check, so this power is never removed.
                        if (Power == 100)
                        {
                            WinState();
                            return;
                        }
                    }
                
                    // Restarting the 0.2 s timer on every hit keeps the beam counted while it hits
                    // each step.
                    CancelInvoke("CheckLaser1");
                    Invoke("CheckLaser1", 0.2f);

                    break;

                case 2:

                    if (!Laser2)
                    {
                        myAudio.clip = _SoundAciertoLaser;
                        myAudio.Play();
                        Laser2 = true;
                        LaserPower2 = powerLaser;
                        Power += powerLaser;
                    
                        Invoke("StartIncrementoSound", 0.1f);
                        
                        if (Power == 100)
                        {
                            WinState();
                            return;
                        }
                    }
                
                    CancelInvoke("CheckLaser2");
                    Invoke("CheckLaser2", 0.2f);

                    break;

                case 3:

                    if (!Laser3)
                    {
                        myAudio.clip = _SoundAciertoLaser;
                        myAudio.Play();
                        Laser3 = true;
                        LaserPower3 = powerLaser;
                        Power += powerLaser;

                        Invoke("StartIncrementoSound", 0.1f);

                        if (Power == 100)
                        {
                            WinState();
                            return;
                        }
                    }
                
                    CancelInvoke("CheckLaser3");
                    Invoke("CheckLaser3", 0.2f);

                    break;
            }    
        }

        
    }

    void StartIncrementoSound()
    {
        // Resumes the rising sound where a pause left it, or plays it from the start, then
        // schedules the next pause.
        _IncrementoAudioSource.clip = _SoundSonidoIncrementandoLaser;

        if (IncrementoSoundPaused)
        {
            _IncrementoAudioSource.UnPause();
        }
        else
        {
            _IncrementoAudioSource.Play();
        }

        StartCoroutine(StopIncrementoSound());
    }

    IEnumerator StopIncrementoSound()
    {
        // Plays for Power/20 seconds (2.5 s at Power 50), then pauses unless the puzzle is won.
        yield return new WaitForSeconds(Power/20);

        if (_IncrementoAudioSource.isPlaying && !win)
        {
            IncrementoSoundPaused = true;
            _IncrementoAudioSource.Pause();    
        }
    }

    /// <summary>
    /// Sets the win flags read by LaserManager, DragCristal and EventManager, and cancels pending
    /// checks so no beam power is subtracted afterwards.
    /// </summary>
    void WinState()
    {
        win = true;
        LaserManager.win = true;
        DragCristal.win = true;
        EventManager._CheckLaserDevice = false;
        CancelInvoke("CheckLaser1");
        CancelInvoke("CheckLaser2");
        CancelInvoke("CheckLaser3");
    }
}
