using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;


public class PlayerScript : Manager {

	public static bool PlayerActivate= false;


	/// <summary>
	/// Capacidades del jugador.
	/// </summary>
	public static bool PcMode = false;
	public static bool ScannerMode = false;
	public static Boolean CanScann = false;
	public static Boolean CanPc = false;
	public static Boolean CanMainDevice = false;
	public static Boolean CanGenerator = false;
	public static Boolean CanInformation = false;
	[HeaderAttribute("Scanner")]
	public GameObject PanelScanner;
	public GameObject _CursorScannerScript;
	public Button ScannerButton;
	public Sprite Normal;
	public Sprite Scanner;

	/// <summary>
	/// Eventos de scaneado
	/// </summary>
	public delegate void ScannAction(string ObjectScanned);
	public static event ScannAction OnScann;

	/// <summary>
	/// El audio de cuando se activa/desactiva el scanner
	/// </summary>
	[HeaderAttribute("AudioSources")]
	public AudioSource _AudioScannerButtonSwap;

	/// <summary>
	/// Método para cargar los clips de audio para que se reproduzcan cuando pulse la tecla
	/// </summary>
	public void SetAudioClips (AudioClip swap){
		_AudioScannerButtonSwap.clip = swap;
	}

	void Awake (){
		_PlayerScript = this;
	}
	/// <summary>
	/// Envía a través de un evento la palabra escaneada.
	/// </summary>
	public static void SendScann(string objectScanned){
		// OnScann is null when nothing has subscribed, so the check avoids raising an event with
		// no listeners.
		if (OnScann != null) {
			OnScann (objectScanned);
		}
	}

	public void Activate (){
		PlayerActivate = true;
	}

	public void Disable(){
		PlayerActivate = false;
	}

	private void EnableScannerMode (){
		// Player input stays off while the scanner UI is set up and is switched back on at the
		// end.
		Disable ();

		//Cambiamos la imágen del botón
		ScannerButton.GetComponent<Image> ().sprite = Normal;

		//Activamos todo lo necesario para el escaner
		ScannerMode = true;
		PanelScanner.SetActive (true);
		EdgeFilterScript f = Camera.main.GetComponent<EdgeFilterScript> ();
		f.enabled = true;
		f.GreenAmplifier = 1.5f;
		_CursorScannerScript.SetActive(true);
		Cursor.visible = false;

		Activate();
	}

	private IEnumerator ActivateScann (EdgeFilterScript scanner){
		float t = 0;
		// Each frame adds the time elapsed so far, so the boost grows faster over about two
		// seconds before it is fixed at 2.
		while (t<2){
			scanner.GreenAmplifier += t;
			yield return null;
			t += Time.deltaTime;
		}
		Activate ();
		scanner.GreenAmplifier = 2;
	}

	/// <summary>
	/// Desactivar el scanner
	/// </summary>
	public void DisableScannerMode (){
		ScannerMode = false;

		//Cambiamos la imágen del botón
		ScannerButton.GetComponent<Image> ().sprite = Scanner;

		//Desactivamos los elementos del scanner
		PanelScanner.SetActive (false);
		_CursorScannerScript.SetActive (false);
		Camera.main.GetComponent<EdgeFilterScript> ().enabled = false;
		Cursor.visible = true;
	
		// Unity's bool check also skips an animator that has been destroyed.
		if (ScannerObjectTrigger.CurrentAnimator) {
			ScannerObjectTrigger.CurrentAnimator.Play ("Escaner_Null");
		}
	}

	/// <summary>
	/// Activa o desactiva el modo scanner
	/// </summary>
	public void SwitchScannerMode (){
		if (CanScann) {
			_AudioScannerButtonSwap.Play ();
			if (ScannerMode == false) {
				EnableScannerMode ();
			}
		else if (ScannerObjectTrigger.ObjectActivate == false){
			DisableScannerMode ();
			}
		}
	}

	public void CloseScannerTextPanel (){
		Manager._ScannerObjectTrigger.CloseScannerTextPanel ();
	}

}
