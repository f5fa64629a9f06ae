/*
 * Six public methods each put one static clip on the static Canal source and play it, so any call
 * cuts off whatever Canal was playing. Canal and the clips are shared by every instance, and Canal
 * must be assigned before any call.
 */
using UnityEngine;

public class AnimDevicesSoundScript : MonoBehaviour
{
    public static AudioClip _SoundBrazo;
    public static AudioClip _SoundLaser;
    public static AudioClip _SoundDispositivoIzquierdo;
    public static AudioClip _SoundDispositivoDerecho;
    public static AudioClip _SoundMaquinaCentralAbriendo;
    public static AudioClip _SoundMaquinaCentralCerrando;
    public static AudioSource Canal;

    public void Brazo()
    {
        Canal.clip = _SoundBrazo;
        Canal.Play();
    }
    public void Laser()
    {
        Canal.clip = _SoundLaser;
        Canal.Play();
    }

    public void LeftDevice()
    {
        Canal.clip = _SoundDispositivoIzquierdo;
        Canal.Play();
    }

    public void RightDevice()
    {
        Canal.clip = _SoundDispositivoDerecho;
        Canal.Play();
    }

    public void OpenMainDevice()
    {
        Canal.clip = _SoundMaquinaCentralAbriendo;
        Canal.Play();
    }

    public void CloseMainDevice()
    {
        Canal.clip = _SoundMaquinaCentralCerrando;
        Canal.Play();
    }
}
