/*
 * Flickers the camera's Glitch1 filter at random moments for a given time: Activate stops any
 * running loop before starting one, and Desactivate stops it and turns the filter off.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Glitches de la cámara a ratos durante un tiempo.
/// </summary>
public class GlitchesContScript : MonoBehaviour {

	private Coroutine glitches;

	public void Activate (float seconds) {
		Desactivate ();
		glitches = StartCoroutine (Glitches (seconds));
	}

	public void Desactivate () {
		if (glitches != null) {
			StopCoroutine (glitches);
			glitches = null;
		}
		GetComponent<CameraFilterPack_FX_Glitch1> ().enabled = false;
	}

	IEnumerator Glitches (float seconds) {
		CameraFilterPack_FX_Glitch1 glitch = GetComponent<CameraFilterPack_FX_Glitch1> ();
		float t = 0;
		while (t < seconds) {
			float wait = Random.Range (1f, 4f);
			float burst = Random.Range (0.1f, 0.3f);
			yield return new WaitForSeconds (wait);
			glitch.enabled = true;
			yield return new WaitForSeconds (burst);
			glitch.enabled = false;
			// Each round adds 1.1 to 4.3 s, so the loop may overrun seconds by one round.
			t += wait + burst;
		}
		glitches = null;
	}
}
