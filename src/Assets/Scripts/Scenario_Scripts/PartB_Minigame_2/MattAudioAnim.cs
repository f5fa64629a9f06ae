/*
 * Each method puts one static clip on inherited myAudio and plays it, cutting off the previous
 * clip. The two Chispazo methods pick a random clip from a static array instead of a single clip.
 */
using UnityEngine;

public class MattAudioAnim : AnimSoundScript
{
    public static AudioClip _SoundScannerBarrido;
    public static AudioClip _SoundScannerIdle;
    public static AudioClip _SoundSillaGirar;
    public static AudioClip _SoundSillaDesaparece;
    public static AudioClip _SoundEscaneoCara_AbrirPuerta;
    public static AudioClip _SoundTrabajandoAbrirCaja;
    public static AudioClip _SoundTrabajandoCerrarCaja;

    public static AudioClip _SoundReparandoMaquina;
    public static AudioClip[] _SoundReparandoChispazo1;
    public static AudioClip[] _SoundReparandoChispazo2;

    public void MattScan()
    {
        myAudio.clip = _SoundScannerBarrido;
        myAudio.Play();
    }

    public void MattScanBucle()
    {
        myAudio.clip = _SoundScannerIdle;
        myAudio.Play();
    }

    public void SillaGirar()
    {
        myAudio.clip = _SoundSillaGirar;
        myAudio.Play();
    }

    public void SillaDesaparece()
    {
        myAudio.clip = _SoundSillaDesaparece;
        myAudio.Play();
    }

    public void EscaneoCara_AbrirPuerta()
    {
        myAudio.clip = _SoundEscaneoCara_AbrirPuerta;
        myAudio.Play();
    }
    public void AbrirCaja()
    {
        myAudio.clip = _SoundTrabajandoAbrirCaja;
        myAudio.Play();
    }
    public void CerrarCaja()
    {
        myAudio.clip = _SoundTrabajandoCerrarCaja;
        myAudio.Play();
    }
    public void ReparandoMaquina()
    {
        myAudio.clip = _SoundReparandoMaquina;
        myAudio.Play();
    }
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so any index from 0 to Length-1 can
    /// be picked; e.g. Length 3 gives 0, 1 or 2. The Length check skips empty arrays, but the array
    /// itself must be assigned.
    /// </summary>
    public void ReparandoChispazo1()
    {
        if (_SoundReparandoChispazo1.Length > 0)
        {
            int rand = Random.Range(0, _SoundReparandoChispazo1.Length);
            myAudio.clip = _SoundReparandoChispazo1[rand];
            myAudio.Play();
        }
        
    }
    /// <summary>
    /// Same random choice as ReparandoChispazo1, over the second array.
    /// </summary>
    public void ReparandoChispazo2()
    {
        if (_SoundReparandoChispazo2.Length > 0)
        {
            int rand = Random.Range(0, _SoundReparandoChispazo2.Length);
            myAudio.clip = _SoundReparandoChispazo2[rand];
            myAudio.Play();
        }
    }
}
