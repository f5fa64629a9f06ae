/*
 * Runs the intro screen. On wake it stores itself in the shared static slot and starts the camera
 * glitch effect; each frame Tab toggles the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class IntroGame : Manager {

	public GameObject Panel;
	private bool ActivatePanel = false;
	public GameObject Idioma;
	public GameObject Press;
	private bool ActivateIdioma = false;

	private void Awake () {
		_IntroGame = this;
		Camera.main.GetComponent<GlitchesContScript>().Activate (5);
	}

	void Update () {
	
		if (Input.GetKeyDown(KeyCode.Tab) && ActivatePanel == false){
			ActivatePanel = true;
			Panel.SetActive (true);
		}
		else if (Input.GetKeyDown(KeyCode.Tab) && ActivatePanel == true){
			ActivatePanel = false;
			Panel.SetActive (false);
		}

		// Runs only once, since the flag is never cleared. A first Tab press also counts as any
		// key, so it swaps the prompt too.
		if (Input.anyKeyDown && ActivateIdioma == false)
		{
			ActivateIdioma = true;

			Press.SetActive(false);
			Idioma.SetActive(true);
		}
	}
}
