/*
 * Checks a three-slot assembly puzzle. Assemble succeeds only when each of pos0, pos1 and pos2 has
 * a child whose Pieza id equals that slot's ReceptorID. Success plays the success clip, shows Bien
 * and clears EventManager._CheckArmDevice. Failure plays the failure clip and shows Mal, which
 * Transition sets back to Normal after two seconds. Start and Assemble use the static clips and
 * MyAudio, which this class reads but never assigns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AssembleManager : Manager
{
    public GameObject MainPanelCanvas;

	public static AudioClip _SoundAcierto, _SoundFallo, _SoundBarridoHolograma;
	public static AudioSource MyAudio;
	public AudioSource _AudioBarridoHolograma;


	public Transform pos0, pos1, pos2;

    public Image MapImage;

    public Sprite Normal, Mal, Bien;

    void Start()
    {
		_AudioBarridoHolograma.clip = _SoundBarridoHolograma;
		_AudioBarridoHolograma.Play();
	}

    public void Assemble()
    {
		// childCount is tested first in each clause, so an empty slot fails before its Pieza is
		// read.
		if (pos0.childCount > 0 && pos0.GetComponent<ReceptorPieza>().ReceptorID == pos0.GetComponentInChildren<Pieza>().id &&
			pos1.childCount > 0 && pos1.GetComponent<ReceptorPieza>().ReceptorID == pos1.GetComponentInChildren<Pieza>().id &&
			pos2.childCount > 0 && pos2.GetComponent<ReceptorPieza>().ReceptorID == pos2.GetComponentInChildren<Pieza>().id)
		{
			MyAudio.clip = _SoundAcierto;
			MyAudio.Play();
            MapImage.sprite = Bien;
            EventManager._CheckArmDevice = false;
		}
		else
		{
			MyAudio.clip = _SoundFallo;
			MyAudio.Play();
            MapImage.sprite = Mal;
            StartCoroutine(Transition());            
		}
	}

    IEnumerator Transition()
    {
        yield return new WaitForSeconds(2);
        MapImage.sprite = Normal;
    }


    public void Back()
    {
        MainPanelCanvas.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
        ScannerMainDeviceTrigger.MainDeviceOpen = false;
        _EventManager.InterfaceModeOff();
    }
}
