using UnityEngine;

public class GameManager : Manager {

	public static IA_InterfaceText _IA_Interface;

	void Awake () {
		_GameManager = this;
	}

	/// <summary>
	/// Empieza la partida en el idioma elegido (botones del panel de idioma).
	/// </summary>
	public void StartGame (string language) {
		_TextManager.SwitchLanguague (language);
		_IntroGame.gameObject.SetActive (false);
		_IA_Interface.IA_Text (_TextManager.GetTextInterface ("IA_Intro"));
	}
}
