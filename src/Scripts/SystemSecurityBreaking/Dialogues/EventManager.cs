/*
 * Runs a scripted tutorial scene as a chain of Unity coroutines, plus the scanner, information and
 * interruption texts that appear during it. NextEvent picks a stage by key, and each stage ends by
 * calling NextEvent for the next one: MattDialogue, then ScannMatt, CheckingComputer, CheckDevices
 * and finally newDay. Dialogue lines come from the nEvent counter: Normal, Laugh, Cough and
 * FinalMiau fetch "Doctor.Ini_" plus nEvent, start a writer coroutine and advance the counter, and
 * the stage then waits on pause until the player clicks. Other scripts take part through public
 * static flags. A stage sets a flag to true and waits until something else sets it back to false.
 * Scann is subscribed to PlayerScript.OnScann and shows a full description the first time an
 * object is scanned and a repeat text on later scans.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake stores this instance in _EventManager, so there is meant to be a single live instance. All
/// the coroutines below share the fields pause, CancelChain and nEvent.
/// </summary>
public class EventManager : Manager {

	#region Puzzle Clarisse

	//EVENTS
	private int nEvent;
	/// <summary>
	/// Set to true while a writer coroutine shows a line. Stages wait on it, so the next line
	/// starts only after the current one has been dismissed.
	/// </summary>
	private bool pause;
    /// <summary>
    /// Set only through SetPauseAnim. MattDialogue waits for it to be false after stopping the
    /// timeline.
    /// </summary>
    private bool pauseAnim;
    /// <summary>
    /// Shared by every click wait. StopChain clears it when it starts and sets it when the left
    /// mouse button is pressed.
    /// </summary>
    private bool CancelChain;

    /// <summary>
    /// ScannMatt sets this to true and waits. The multi-line ScannerWriteChain clears it after the
    /// "Matt" description has been read.
    /// </summary>
    public static bool ExitMattScanner;

	/// <summary>
	/// CheckingComputer sets this and CheckNews to true together, then waits until both have been
	/// cleared by other scripts.
	/// </summary>
	public static bool Mail_Alice_1;
    /// <summary>
    /// Count of unread mails. NewMail adds one for each generated mail.
    /// </summary>
    public static int nMessageUnRead = 0;

    /// <summary>
    /// Each Jack response coroutine sets its own flag to true and waits for an outside script to
    /// clear it. Whichever flag is cleared first decides which line is launched.
    /// </summary>
    public static bool JackBlowMailOpen;
    public static bool JackBlowPolite;
    public static bool JackBlowInPolite;
    public static bool JackBlowNotReply;

    public static bool CheckNews = false;
    public static bool ClosePC;
    /// <summary>
    /// CheckMainDevice is cleared by the first scan of "MaquinaCentral". ScanMainDevice is cleared
    /// when the line-by-line description of that scan ends. CheckingComputer waits for both to be
    /// false.
    /// </summary>
    public static bool CheckMainDevice;
    public static bool ScanMainDevice;    
    /// <summary>
    /// Handshakes for the device stage. _CheckArm and _CheckLaser stay true until their coroutines
    /// finish. The *Device flags are cleared by outside scripts. _CheckGenerator also serves as a
    /// "blackout already done" marker.
    /// </summary>
    public static bool _CheckArm;
    public static bool _CheckArmDevice;
    public static bool _CheckLaser;
    public static bool _CheckLaserDevice;
    public static bool _CheckGenerator;
    public static bool _NextDay;
    /// <summary>
    /// True while the dialogue panel is faded in. The writers fade it in only when this is false,
    /// and FadeOutDialoguePanel resets it.
    /// </summary>
    private bool dialogOn = false;
    /// <summary>
    /// Chooses the pose family used by SwitchMattIdle, SwitchMattHablar, SwitchMattReir and
    /// SwitchMattTos (values 0 to 5). It must be set before a line starts, because the writer picks
    /// the talking pose when the line appears.
    /// </summary>
    private int MattPosition;

    [Header("Salidas de Texto")]
    public Text _Dialogue, _SystemSecurityDialogue, _MrCatDialoguePanel, _ScannerText;

    public MailInboxScript MailInbox;
    private MattAnimScript _MattAnimScript;

    [Header("Animaciones")]
	public GameObject StartGame;
    public Animator Anim_Matt, Anim_Cat, Anim_Monitor, Anim_Estanteria, Anim_Maceta, Anim_Bateria,Anim_MaquinaCentral, Anim_MaquinaIzquierda, Anim_MaquinaDerecha, Anim_Soldador, Anim_Brazo, Anim_Luces, Anim_Fondo, Anim_PanelNegro, Anim_PanelTransition;

    [Header("AudioSources")]
    public AudioSource _AudioGenerador, _AudioNeon, _AudioDialogo, _AudioMatt;

    [Header("Canvas")]
    public GameObject MainDevicePanel;
    public GameObject CanvasBrazo, CanvasLaser, CanvasGenerator, CanvasGenerator2, CanvasClarisseInformation,ScannerButtonPanelObject;


    [Header("SceneInformation")]
    public static bool InfoMaceta,
		InfoBateria,
		InfoMonitor,
		InfoMatt,
		InfoMaquinaCentral,
		InfoEstanteria,
		InfoCat,
		InfoMaquinaAnalisis;

    public SelectScannedFile _SelectScannedFile;
    /// <summary>
    /// Reentry guards. While a Disobey or ClarissePopUp coroutine is running, further launch calls
    /// are dropped, not queued.
    /// </summary>
    private bool dObey, SystemPopUp;

    /// <summary>
    /// Set to true by ScannMatt and cleared by the first scan of "Matt", which releases that stage.
    /// </summary>
    public static bool FirsMattScan = false;
    public static bool interfaceMode = false;
    /// <summary>
    /// Set to true near the end of CheckDevices, just before the stage waits on _NextDay.
    /// </summary>
    public static bool SystemSecurity = false;
    public Image ClarisseInterfaceImage;
    public GameObject MailsCount;
    public GameObject FlechitaText;
    [Header("ClarisseInterface")]
    public Sprite CuadroMattDialogue;
    public Sprite CuadroClarisseDialogue;
    /// <summary>
    /// Turned off by OpenTextClarisseInterface while a text is shown, and turned back on by
    /// EnableClarisseNoise.
    /// </summary>
    public Animator AvatarNoise;
    public GameObject TextClariseNoise;
   
    #endregion
    /// <summary>
    /// MattDialogue only continues past its WaitWhile(pauseAnim) once some caller passes false
    /// here.
    /// </summary>
    public void SetPauseAnim(bool NewPauseAnim) {
        this.pauseAnim = NewPauseAnim;
    }
    private void OnEnable(){
		// Each OnScann event from PlayerScript, which carries the scanned object's name, is sent
		// to Scann.
		PlayerScript.OnScann += Scann;        
    }

	private void Awake(){
        // Registers this instance and hands it to AnimEventScript, so that script can reach it.
        // The MattAnimScript on the Anim_Matt object is cached for stopping the timeline.
        _EventManager = this;        
		_MattAnimScript = Anim_Matt.GetComponent<MattAnimScript>();
		AnimEventScript.MyEventScript = this;
	}

    /// <summary>
    /// Starts the stage coroutine for a key. Unknown keys do nothing. Only this method starts the
    /// stage coroutines, so the order of stages is set by the NextEvent calls at the end of each
    /// stage.
    /// </summary>
    public void NextEvent(string dialogue){
        switch (dialogue){
            case "Matt001":
                StartCoroutine(MattDialogue());
                break;
            case "ScannMatt":
                StartCoroutine(ScannMatt());
                break;
            case "CheckingComputer":
                StartCoroutine(CheckingComputer());
                break;
            case "CheckDevices":
                StartCoroutine(CheckDevices());
                break;
            case "newDay":
                StartCoroutine(newDay());
                break;
            default:
                break;
        }
    }

	private IEnumerator MattDialogue(){
		//Camara de corrupcion activa
		Camera.main.GetComponent<CameraFilterPack_TV_VHS_Rewind>().enabled = false;
        // Turns off the rewind filter and starts the glitch effect with 180. The same argument is
        // used again when CheckEnergySystem restores the scene.
        Camera.main.GetComponent<GlitchesContScript>().Activate(180);
        // The first lines are placed at (-250, 110). Later lines are moved to (100, 160).
        SetSubtitlePosition(-250, 110);
        nEvent = 1;
		yield return new WaitForSeconds(1);

		_AudioGenerador.Play();

		// The timeline is stopped first. The wait then holds until pauseAnim is false, so the
		// dialogue does not start over a running animation.
		_MattAnimScript.StopTimeLine ();
		yield return new WaitWhile (() => pauseAnim);
        Cursor.visible = true;
        while (nEvent <= 2){
			Normal();
            yield return new WaitWhile(() => pause);
        }

		// Laugh takes Ini_3. The next loop then plays Ini_4 to Ini_6.
		Laugh ();
		yield return new WaitWhile(() => pause);
		FadeOutDialoguePanel(_Dialogue);
		yield return new WaitForSeconds(1);
		Anim_Monitor.Play("Informacion");

		// The standing pose is set before the next lines, so SwitchMattHablar uses the
		// DePie_Hablar animation.
		MattPosition = 1;
		_MattAnimScript.StopTimeLine ();
		Anim_Matt.Play ("Sentado_Levantarse");
		SetSubtitlePosition(100, 160);
		yield return new WaitWhile (() => pauseAnim);
        while (nEvent <= 6){
			Normal();
            yield return new WaitWhile(() => pause);
        }

		// Cough takes Ini_7, Normal takes Ini_8 and Laugh takes Ini_9.
		Cough ();
		yield return new WaitWhile(() => pause);
		Normal();
		yield return new WaitWhile(() => pause);
		Laugh ();
		yield return new WaitWhile(() => pause);
		MattPosition = 3;
		Anim_Matt.Play ("DePie_Pensativo_Incorporar");
        FadeOutDialoguePanel(_Dialogue);
		yield return new WaitForSeconds(1);
		Normal();
		yield return new WaitWhile(() => pause);

        FadeOutDialoguePanel(_Dialogue);
        Anim_Matt.Play ("DePie_Pensativo_IncorporarReverso");
		yield return new WaitForSeconds(0.5f);
		Anim_Matt.Play ("DePie_Rascarse_Incorporarse");
		yield return new WaitForSeconds(3);
		Anim_Matt.Play ("DePie_Pensativo_Incorporar");
		yield return new WaitForSeconds(1);
		Normal();
		yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        Anim_Matt.Play ("DePie_Pensativo_IncorporarReverso");
		yield return new WaitForSeconds(0.5f);
		MattPosition = 5;
		Normal();
		yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        Anim_Matt.Play ("DePie_Idle");
		MattPosition = 1;
		Anim_Cat.Play ("Gato_Durmiendo_Despertarse");
		yield return new WaitForSeconds(1);
		// FinalMiau's writer does not clear pause itself. WriteChainMrCatDialog clears it after
		// the meow subtitle, so this wait also covers the cat's reply.
		FinalMiau ();
		yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        MattPosition = 4;
		Laugh ();
		yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        yield return new WaitForSeconds(1);
		MattPosition = 3;
		Anim_Matt.Play ("DePie_Pensativo_Incorporar");
		yield return new WaitForSeconds(1);
		Normal();
		yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        Anim_Matt.Play ("DePie_Pensativo_IncorporarReverso");
		MattPosition = 1;
		yield return new WaitForSeconds(1);
		Cough ();
		yield return new WaitWhile(() => pause);
		Anim_Cat.Play ("Gato_MoviendoCola");
		// nEvent is 17 here after Cough took Ini_16, so this loop plays Ini_17 to Ini_19. The next
		// loop plays Ini_20 to Ini_23 with the fist pose.
		while (nEvent <= 19){
			Normal();
			yield return new WaitWhile(() => pause);
		}
		MattPosition = 5;
		while (nEvent <= 23){
			Normal();
			yield return new WaitWhile(() => pause);
		}
		MattPosition = 1;
		FinalMiau ();
		yield return new WaitWhile(() => pause);
		Laugh ();
		yield return new WaitWhile(() => pause);
		Normal();
		yield return new WaitWhile(() => pause);
		Anim_Cat.Play ("Gato_MoviendoCola");
		Cough ();
		yield return new WaitWhile(() => pause);
		// Cough took Ini_27, so this loop plays Ini_28 and Ini_29, leaving nEvent at 30.
		while (nEvent <= 29){
			Normal();
			yield return new WaitWhile(() => pause);
		}
        FadeOutDialoguePanel(_Dialogue);
        Anim_Cat.Play ("Gato_MoviendoCola");
        yield return new WaitForSeconds(1);
        Anim_Cat.Play ("Gato_Durmiendo_Incorporar");
        yield return new WaitForSeconds(1);
        // Starts the next stage from inside this coroutine. This one then ends.
        NextEvent("ScannMatt");
	}

    /// <summary>
    /// Has the player scan Matt, then plays Ini_30 to Ini_37 and hands over to CheckingComputer.
    /// </summary>
    private IEnumerator ScannMatt(){

        nEvent = 30;
        Cursor.visible = true;
        SetSubtitlePosition(100, 160);
        _AudioGenerador.Play();
        Anim_Cat.GetComponent<MrCatScript>().enabled = true;

        MattPosition = 1;
        Anim_Matt.Play ("DePie_Idle");
        // Enables the player script and scanner button so the player can scan. The first scan of
        // "Matt" in Scann clears FirsMattScan.
        _PlayerScript.enabled = true;
        _PlayerScript.Activate();
        ScannerButtonPanelObject.GetComponent<Image>().raycastTarget = true;
        ScannerButtonPanel.LaunchButton();
        //Escanear a Matt
        PlayerScript.CanScann = true;
        FirsMattScan = true;
        yield return new WaitWhile(() => FirsMattScan);
        //desactivar escaner
        ExitMattScanner = true;
        yield return new WaitWhile(() => ExitMattScanner);
        // Scanning is locked again only after the description has closed.
        PlayerScript.CanScann = false;
        _PlayerScript.Disable();

        MattPosition = 3;
        Anim_Matt.Play ("DePie_Pensativo_Incorporar");
        FadeOutDialoguePanel(_Dialogue);
        //Dialogo maneras de escanear
        yield return new WaitForSeconds(1);

        // Plays Ini_30 to Ini_32. Laugh, Normal, Cough and Normal then take Ini_33 to Ini_36.
        while (nEvent <= 32){
            Normal();
            yield return new WaitWhile(() => pause);
        }

        Anim_Matt.Play("DePie_Pensativo_IncorporarReverso");
        FadeOutDialoguePanel(_Dialogue);
        MattPosition = 1;

        yield return new WaitForSeconds(1);
        Laugh ();
        yield return new WaitWhile(() => pause);

        Normal();
        yield return new WaitWhile(() => pause);
        //tos
        Cough ();
        yield return new WaitWhile(() => pause);

        Normal();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);

        yield return new WaitForSeconds(1);
        
        // Working pose 2 makes the following line use the Trabajando talk animation.
        MattPosition = 2;
        Anim_Matt.Play ("Trabajando_Agachado");
        yield return new WaitForSeconds(2);
        Anim_Matt.Play ("Trabajando_Tos");
        yield return new WaitForSeconds(2);
        Anim_Matt.Play ("Trabajando_ApagaLuz_Incorporarse");
        yield return new WaitForSeconds(1);
        Normal();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        NextEvent("CheckingComputer");
    }

    /// <summary>
    /// Computer stage. It waits for mail reading and news checking, then for the main device scan,
    /// and plays Ini_38 to Ini_51.
    /// </summary>
    private IEnumerator CheckingComputer(){
        nEvent = 38;
        Cursor.visible = true;
        // Adds an unread mail before the PC is enabled.
        NewMail("Alice", 1);
        SetSubtitlePosition(100, 160);
        Anim_Cat.GetComponent<MrCatScript>().enabled = true;
        _AudioGenerador.Play();
        SoundManager._AmbientMusic.Play();
        _AudioGenerador.Play();
        MattPosition = 2;
		Anim_Monitor.Play("Informacion");
        // Unlocks the PC and sets both mail flags. The wait at 324 holds until outside scripts
        // clear both.
        PlayerScript.CanPc = true;        
        PlayerScript.PlayerActivate = true;
        Mail_Alice_1 = CheckNews = true;
        Anim_Matt.Play ("Trabajando_ApagaLuz_IncorporarseTrabajo");
        yield return new WaitForSeconds(2);
        Anim_Matt.Play ("Trabajando_Idle");
        yield return new WaitForSeconds(2);
        Anim_Matt.Play ("Trabajando_Tos");
        yield return new WaitForSeconds(2);
        yield return new WaitWhile(() => Mail_Alice_1 || CheckNews);        
        // Handshake to close the PC: this stage waits until another script resets ClosePC.
        ClosePC = true;
		yield return new WaitWhile(() => ClosePC);
        Anim_Matt.Play ("Trabajando_ApagaLuz_Incorporarse");
        yield return new WaitForSeconds(2);
        // Plays Ini_38 and Ini_39. The loop at 345 then plays Ini_40 to Ini_43.
        while (nEvent <= 39){
            Normal();
            yield return new WaitWhile(() => pause);
        }
        FadeOutDialoguePanel(_Dialogue);
        yield return new WaitForSeconds(1);

        Anim_Matt.Play("Trabajando_ApagaLuz_IncorporarseTrabajo");
        yield return new WaitForSeconds(1);
        Anim_Matt.Play ("Trabajando_Tos");
        yield return new WaitForSeconds(2);
        Anim_Matt.Play("Trabajando_PonerseDePie");
        yield return new WaitForSeconds(2);
        Anim_Matt.Play("DePie_Pensativo_Incorporar");
        yield return new WaitForSeconds(1);
        MattPosition = 3;
        while (nEvent <= 43) {
            Normal();
            yield return new WaitWhile(() => pause);
        }
        FadeOutDialoguePanel(_Dialogue);
        yield return new WaitForSeconds(1);
        Anim_Matt.Play("DePie_Pensativo_IncorporarReverso");
        yield return new WaitForSeconds(1);
        Anim_Matt.Play("DePie_Senyalar_SubirBrazo");
        yield return new WaitForSeconds(1);
        MattPosition = 4;
        Normal();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        yield return new WaitForSeconds(1);
        MattPosition = 1;
        Normal();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        yield return new WaitForSeconds(1);


        _PlayerScript.Activate();
        ScannerButtonPanelObject.GetComponent<Image>().raycastTarget = true;

        // Only scanning is allowed here. The stage waits until Scann has cleared CheckMainDevice
        // and the line-by-line description has cleared ScanMainDevice.
        PlayerScript.CanMainDevice = false;
        PlayerScript.CanScann = true;
        ScanMainDevice = CheckMainDevice = true;
        yield return new WaitWhile(() => CheckMainDevice || ScanMainDevice);
        yield return new WaitForSeconds(1);

        // Hides the panel that Scann opened for the main device scan.
        MainDevicePanel.SetActive(false);
        yield return new WaitForSeconds(1);
        _ScannerButtonPanel.OnPointerExit();
        PlayerScript.CanScann = false;
        _PlayerScript.Disable();

        // Normal takes Ini_46, FinalMiau Ini_47 and Normal Ini_48. The loop then plays Ini_49 to
        // Ini_51.
        Normal();
        yield return new WaitWhile(() => pause);
        FinalMiau ();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        //Gatito tonto llega molestando
        Anim_Matt.Play ("DePie_MirarGato");
        yield return new WaitForSeconds(1);
        Anim_Matt.Play("DePie_Reir");
        yield return new WaitForSeconds(1);
        Anim_Matt.Play("DePie_Senyalar_SubirBrazo");
        yield return new WaitForSeconds(0.2f);
        MattPosition = 4;
        Normal();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        yield return new WaitForSeconds(1);
        MattPosition = 1;

        while (nEvent <= 51){
            Normal();
            yield return new WaitWhile(() => pause);
        }
        FadeOutDialoguePanel(_Dialogue);
        yield return new WaitForSeconds(1);
        NextEvent("CheckDevices");
    }

    /// <summary>
    /// Device stage. nEvent restarts at 54 because keys 52 and 53 are the random lines used by the
    /// one-argument Disobey.
    /// </summary>
    private IEnumerator CheckDevices(){
        nEvent = 54;
        Cursor.visible = true;
        SetSubtitlePosition(100, 160);
        ScannerButtonPanelObject.GetComponent<Image>().raycastTarget = true;
        Anim_Cat.GetComponent<MrCatScript>().enabled = true;
        MattPosition = 2;

        // Unlocks all interactions. CheckArm and CheckLaser then run in parallel.
        PlayerScript.CanMainDevice = true;
        PlayerScript.CanPc = true;
        PlayerScript.CanScann = true;
        PlayerScript.CanInformation = true;
        ScannerObjectTrigger.CanScannObjects = true;

        Anim_Matt.Play("Trabajando_Agachado");
        yield return new WaitForSeconds(2);
        _PlayerScript.Activate();
        // Each coroutine runs until its first yield before the flags are set on the next line.
        // Both flags are cleared only at the very end of those coroutines, so setting them
        // afterwards is still seen by the wait.
        StartCoroutine(CheckArm());
        StartCoroutine(CheckLaser());
        _CheckArm = _CheckLaser = true;
        yield return new WaitWhile(() => _CheckArm || _CheckLaser);
        ScannerButtonPanelObject.SetActive(false);
        MailsCount.SetActive(false);
        Anim_Monitor.Play("Idle");

        // Locks every interaction again and closes the scanner once both devices are done.
        PlayerScript.CanMainDevice = false;
        PlayerScript.CanPc = false;
        PlayerScript.CanScann = false;
        PlayerScript.CanInformation = false;
        ScannerObjectTrigger.CanScannObjects = false;

        Camera.main.GetComponent<GlitchesContScript>().Desactivate();
        _PlayerScript.DisableScannerMode();
        _PlayerScript.CloseScannerTextPanel();
        yield return new WaitForSeconds(2);

        // Jumps over Ini_59 to Ini_63, which belong to the Jack mail lines. Normal then takes
        // Ini_64 and the loop plays Ini_65 to Ini_69.
        nEvent = 64;
        Anim_Matt.Play ("Trabajando_ApagaLuz_Incorporarse");
        yield return new WaitForSeconds(2);
        Normal();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        Anim_Matt.Play ("Trabajando_ApagaLuz_IncorporarseTrabajo");
        yield return new WaitForSeconds(2);
        Anim_Matt.Play ("Trabajando_PonerseDePie");
        yield return new WaitForSeconds(2);
        MattPosition = 1;
        while (nEvent <= 69) {
            Normal();
            yield return new WaitWhile(() => pause);
        }
        FadeOutDialoguePanel(_Dialogue);
        Anim_Matt.Play ("DePie_CaminarHaciaPuerta");
        Anim_MaquinaCentral.Play ("Apagandose");
        yield return new WaitForSeconds(9.4f);
        Anim_Luces.Play ("ActivarPanelOscuro");
        Anim_Monitor.Play ("Apagandose");
        SystemSecurity = true;
        // The Jack coroutines were started by name, and that is what lets StopCoroutine with a
        // string stop them here.
        StopCoroutine("JackBlowDialogue");
        StopCoroutine("JackBlowDialoguePolite");
        StopCoroutine("JackBlowDialogueInPolite");
        StopCoroutine("JackBlowDialogueNotReply");
        // Waits for an outside script to clear _NextDay, then hides the scanner button and moves
        // to the final stage.
        _NextDay = true;
        ScannerButtonPanelObject.SetActive(true);
        yield return new WaitWhile(() => _NextDay);
        _ScannerButtonPanel.OnPointerExit();
        yield return new WaitForSeconds(0.5f);
        ScannerButtonPanelObject.SetActive(false);
        NextEvent("newDay");
    }

    /// <summary>
    /// Waits 3 seconds, then for _CheckArmDevice to be cleared by an outside script. It closes the
    /// arm canvas and restores volumes, then plays the power-up animations.
    /// </summary>
    private IEnumerator CheckArm(){

        yield return new WaitForSeconds(3);
        _CheckArmDevice = true;
        yield return new WaitWhile(() => _CheckArmDevice);
        yield return new WaitForSeconds(1);
        CanvasBrazo.SetActive(false);
        ScannerMainDeviceTrigger.MainDeviceOpen = false;
        InterfaceModeOff();
        yield return new WaitForSeconds(3);
        Anim_MaquinaIzquierda.Play("Encendido");
        yield return new WaitForSeconds(3);
        Anim_Brazo.Play("Encendido");
        yield return new WaitForSeconds(5);

        // CheckEnergySystem sets _CheckGenerator to true in its first statement. Whichever of
        // CheckArm or CheckLaser gets here second skips the blackout.
        if (!_CheckGenerator){
            yield return StartCoroutine(CheckEnergySystem());
        }
        // Clearing this is what CheckDevices waits for. When the blackout was skipped, this
        // happens while the other device may still be inside it.
        _CheckArm = false;

    }

    /// <summary>
    /// Same pattern as CheckArm for the laser device, but it sets its flag at once and waits 5
    /// seconds after it is cleared.
    /// </summary>
    private IEnumerator CheckLaser(){
        _CheckLaserDevice = true;
        yield return new WaitWhile(() => _CheckLaserDevice);
        yield return new WaitForSeconds(5);
        CanvasLaser.SetActive(false);
        ScannerMainDeviceTrigger.MainDeviceOpen = false;
        InterfaceModeOff();
        yield return new WaitForSeconds(3);
        Anim_MaquinaDerecha.Play("Encendido");
        yield return new WaitForSeconds(3);
        Anim_Soldador.Play("Encendido");
        yield return new WaitForSeconds(5);

        if (!_CheckGenerator){
            yield return StartCoroutine(CheckEnergySystem());
        }
        _CheckLaser = false;
    }

    /// <summary>
    /// Blackout and generator repair, run once from inside CheckArm or CheckLaser. With nEvent at
    /// 54 it plays Ini_54 to Ini_58 and leaves nEvent at 59.
    /// </summary>
    private IEnumerator CheckEnergySystem(){
        _CheckGenerator = true;
        PlayerScript.CanMainDevice = false;
        PlayerScript.CanPc = false;
        PlayerScript.CanScann = false;
        PlayerScript.CanInformation = false;
        ScannerObjectTrigger.CanScannObjects = false;

        Camera.main.GetComponent<GlitchesContScript>().Desactivate();
        _PlayerScript.DisableScannerMode();
        _PlayerScript.CloseScannerTextPanel();
        // An open PC is closed so the blackout does not play over it.
        if (PlayerScript.PcMode){ _SO_Manager.ClosePc();}

        Anim_Matt.Play("Trabajando_ApagaLuz_Incorporarse");
        yield return new WaitForSeconds(2);
        
        Normal();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);

        _SoundManager.Apagon();
        Anim_PanelNegro.GetComponent<Glitch>().ActivateGlitch();
        yield return new WaitForSeconds(2);

        // TurnOffScene mutes the audio, enables the RGB filter and plays the Apagado animations.
        // Matt's look-around pose follows.
        TurnOffScene();
        Anim_Matt.Play("Trabajando_ApagaLuz_MirarAmbosLados");

        yield return new WaitForSeconds(3);
        Anim_PanelNegro.GetComponent<Glitch>().DesactivateGlitch();
        Normal();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        MegaGlitchSound.GetMegaGlitchSound().Launch(MegaGlitchSound.GlitchDespertar2);
        Anim_PanelNegro.SetBool("Transicion", true);
        _AudioNeon.mute = false;
        Anim_Luces.Play("Apagado");
        
        yield return new WaitForSeconds (1.5f);
        
        Normal();
        yield return new WaitWhile(() => pause);
        FadeOutDialoguePanel(_Dialogue);
        Camera.main.GetComponent<GlitchesContScript>().Activate(10);     
        // Set again before the wait so it holds until the generator interaction clears it.
        // CanGenerator allows that interaction only here.
        _CheckGenerator = true;
        PlayerScript.CanGenerator = true;
        yield return new WaitWhile(() => _CheckGenerator);
        Camera.main.GetComponent<GlitchesContScript>().Desactivate();
        yield return new WaitForSeconds(1);
        PlayerScript.CanGenerator = false;
        CanvasGenerator.SetActive(false);
        CanvasGenerator2.SetActive(false);
        InterfaceModeOff();
        ScannerMainDeviceTrigger.MainDeviceOpen = false;

        PlayerScript.CanMainDevice = true;
        PlayerScript.CanPc = true;
        PlayerScript.CanScann = true;
        PlayerScript.CanInformation = true;
        ScannerObjectTrigger.CanScannObjects = true;

        Anim_PanelNegro.SetBool("Transicion", false);
        // Set back to true after the repair, so a later CheckArm or CheckLaser does not run the
        // blackout again.
        _CheckGenerator = true;

        TurnOnScene();
        Camera.main.GetComponent<GlitchesContScript>().Activate(180);

        // nEvent is 57 after the three single lines above, so this plays Ini_57 and Ini_58.
        while (nEvent <= 58) {
            Normal();
            yield return new WaitWhile(() => pause);
        }

        FadeOutDialoguePanel(_Dialogue);

        Anim_Matt.Play ("Trabajando_ApagaLuz_IncorporarseTrabajo");
        yield return new WaitForSeconds(3);
        // Adds the Jack mail and starts its dialogue by name, so CheckDevices can later stop it
        // with StopCoroutine("JackBlowDialogue").
        NewMail("Jack", 1);
        StartCoroutine("JackBlowDialogue");
    }

    /// <summary>
    /// Final sequence. It calls no NextEvent, so the chain ends here, with the StartGame object
    /// shown and the "Titulo" animation playing.
    /// </summary>
    private IEnumerator newDay(){
        Cursor.visible = false;
        _AudioNeon.mute = true;
        _SoundManager.FinalMusic();

        Anim_PanelNegro.GetComponent<Glitch>().ActivateGlitchWithoutSound();
        yield return new WaitForSeconds (2);
        Anim_PanelNegro.GetComponent<Glitch>().DesactivateGlitch();

        Anim_PanelTransition.Play ("StartTransition");
        Anim_Cat.GetComponent<MrCatScript>().enabled = true;
        Anim_Cat.GetComponent<MrCatScript>().StopCatAnim();
        // Moves the cat's dialogue panel to (-310, 20) before the final cat animation.
        _MrCatDialoguePanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-310, 20);
        Anim_Cat.Play("Idle");
        Anim_Matt.Play ("Sentado_Muerto");

        yield return new WaitForSeconds(12);
        // Unlike TurnOffScene, this also turns off the lights and the side machines whose device
        // flags have already been cleared.
        TurnOffSceneFinal();
        Anim_PanelNegro.GetComponent<Glitch>().ActivateGlitch();
        yield return new WaitForSeconds(3);
        MegaGlitchSound.GetMegaGlitchSound().Play(MegaGlitchSound.GlitchDespertar2);
        _AudioNeon.mute = false;
        Anim_PanelNegro.SetBool("Transicion", true);
        Anim_Cat.GetComponent<MrCatScript>().StartCatFinalAnim();
        yield return new WaitForSeconds(5);
        Anim_PanelNegro.GetComponent<Glitch>().DesactivateGlitch();
        yield return new WaitForSeconds(10);
        _AudioNeon.mute = true;
        Camera.main.GetComponent<CameraFilterPack_Color_RGB>().enabled = false;
        StartGame.SetActive(true);
        _StartGameAnimScript.GetComponent<Animator>().Play("Titulo");
    }

    /// <summary>
    /// Plays the look-around animation forever. Random.Range with ints excludes the upper bound, so
    /// each pause lasts 5 to 19 whole seconds.
    /// </summary>
    private IEnumerator LookAround(){
        int n = 0;

        while (true){
            Anim_Matt.Play ("Trabajando_ApagaLuz_MirarAmbosLados");
            n = Random.Range(5, 20);
            yield return new WaitForSeconds(n);
        }
    }

    /// <summary>
    /// Waits for the Jack mail to be opened, which clears JackBlowMailOpen. It then launches three
    /// lines with keys Doctor.Ini_59, Ini_60 and Ini_61.
    /// </summary>
    private IEnumerator JackBlowDialogue(){
        JackBlowMailOpen = true;
        yield return new WaitWhile(() => JackBlowMailOpen);        
        LaunchDisobeyByLines("Ini_", 3);
        StartCoroutine(StopChain());
        // CancelChain is shared, so this wait ends at the first click, together with the click
        // wait inside Disobey.
        yield return new WaitUntil(() => CancelChain);
        StopCoroutine("StopChain");
        yield return new WaitForSeconds(0.5f);
        // Starts all three reply waits by name. The first one whose flag is cleared launches its
        // line and stops the other two, so only one reply is shown.
        StartCoroutine("JackBlowDialoguePolite");
        StartCoroutine("JackBlowDialogueInPolite");
        StartCoroutine("JackBlowDialogueNotReply");        
    }
    /// <summary>
    /// Launches Doctor.Ini_62. LaunchDisobey drops the call if another Disobey is still running.
    /// </summary>
    private IEnumerator JackBlowDialoguePolite() {
        JackBlowPolite = true;
        yield return new WaitWhile(() => JackBlowPolite);
        LaunchDisobey("Ini_62");
        StopCoroutine("JackBlowDialogueInPolite");
        StopCoroutine("JackBlowDialogueNotReply");
    }
    /// <summary>
    /// Launches Doctor.Ini_63 when JackBlowInPolite is cleared.
    /// </summary>
    private IEnumerator JackBlowDialogueInPolite() {
        JackBlowInPolite = true;
        yield return new WaitWhile(() => JackBlowInPolite);
        LaunchDisobey("Ini_63");
        StopCoroutine("JackBlowDialoguePolite");
        StopCoroutine("JackBlowDialogueNotReply");
    }
    /// <summary>
    /// Launches Doctor.Ini_63_2 when JackBlowNotReply is cleared.
    /// </summary>
    private IEnumerator JackBlowDialogueNotReply()
    {
        JackBlowNotReply = true;
        yield return new WaitWhile(() => JackBlowNotReply);
        LaunchDisobey("Ini_63_2");
        StopCoroutine("JackBlowDialoguePolite");
        StopCoroutine("JackBlowDialogueInPolite");
    }

    #region ManagerDialogues

    /// <summary>
    /// Example: with nEvent 7 it requests "Doctor.Ini_7" and leaves nEvent at 8. The counter moves
    /// before the line appears, so the caller's while loop tests the new value.
    /// </summary>
    private void Normal(){
		StartCoroutine(WriteChainDialog(_Dialogue, _TextManager.GetTextDialogues("Tutorial", "Doctor", "Doctor.Ini_" + nEvent)));
		nEvent++;
	}
	/// <summary>
	/// Same key scheme as Normal, but the line ends with the laugh handling in
	/// WriteChainDialogWithFinalLaugh.
	/// </summary>
	private void Laugh(){
		StartCoroutine(WriteChainDialogWithFinalLaugh(_Dialogue, _TextManager.GetTextDialogues("Tutorial", "Doctor", "Doctor.Ini_" + nEvent)));
		nEvent++;
	}
	/// <summary>
	/// Same key scheme, but the line is shown with the cough pose.
	/// </summary>
	private void Cough(){
		StartCoroutine(WriteChainDialogWithCough(_Dialogue, _TextManager.GetTextDialogues("Tutorial", "Doctor", "Doctor.Ini_" + nEvent)));
		nEvent++;
	}
	/// <summary>
	/// Same key scheme. The line is followed by the cat's meow, which is also what clears pause.
	/// </summary>
	private void FinalMiau(){
		StartCoroutine(WriteChainDialogWithFinalMiau(_Dialogue, _TextManager.GetTextDialogues("Tutorial", "Doctor", "Doctor.Ini_" + nEvent)));
		nEvent++;
	}

    /// <summary>
    /// Shows one line: sets pause, hides the old subtitle, then fades the panel in if it is not
    /// already open. It sets the talking pose, shows the text, and waits for a click through
    /// StopChain. Then it returns to the idle pose, waits a quarter second, clears the text and
    /// releases pause.
    /// </summary>
    private IEnumerator WriteChainDialog(Text outputText, string chain){
        pause = true;
        outputText.GetComponent<Animator>().Play("SubtitleOff");
        BorrarLuego.prueba(chain);        
        yield return new WaitForEndOfFrame();
        _AudioDialogo.Play();
        BorrarLuego.prueba2();
        if (!dialogOn){
            dialogOn = true;
            FadeInDialoguePanel(outputText);
        }
        yield return new WaitForEndOfFrame();
        outputText.GetComponent<Animator>().Play("SubtitleOn");
        // Expects the text two levels below the panel, with the arrow Animator on the panel's
        // second child.
        Animator Arrow = outputText.transform.parent.parent.GetChild(1).GetComponent<Animator>();
        Arrow.Play("Parpadeo");
        SwitchMattHablar();
        outputText.text = chain;
        StartCoroutine(StopChain());
        yield return new WaitUntil(() => CancelChain);
        SwitchMattIdle();
        yield return new WaitForSeconds(0.25f);
        outputText.text = string.Empty;
        pause = false;

    }
	/// <summary>
	/// Like WriteChainDialog, but after the click it fades the panel out and plays the laugh pose
	/// for one second before idling. The next line therefore fades the panel in again.
	/// </summary>
	private IEnumerator WriteChainDialogWithFinalLaugh(Text outputText, string chain){
        pause = true;
        outputText.GetComponent<Animator>().Play("SubtitleOff");
        BorrarLuego.prueba(chain);
        yield return new WaitForEndOfFrame();
        _AudioDialogo.Play();
        BorrarLuego.prueba2();
        if (!dialogOn){
            dialogOn = true;
            FadeInDialoguePanel(outputText);
        }
        yield return new WaitForEndOfFrame();
        outputText.GetComponent<Animator>().Play("SubtitleOn");
        Animator Arrow = outputText.transform.parent.parent.GetChild(1).GetComponent<Animator>();
        Arrow.Play("Parpadeo");
        SwitchMattHablar();
        outputText.text = chain;
        StartCoroutine(StopChain());
        yield return new WaitUntil(() => CancelChain);
        CancelChain = false;
        FadeOutDialoguePanel(_Dialogue);
        SwitchMattReir();
        yield return new WaitForSeconds(1);
        SwitchMattIdle();
        outputText.text = string.Empty;
        pause = false;
    }
	/// <summary>
	/// Like WriteChainDialog, but SwitchMattTos sets the pose while the line is shown. In positions
	/// other than 1 and 2 the pose does not change.
	/// </summary>
	private IEnumerator WriteChainDialogWithCough(Text outputText, string chain){
        pause = true;
        outputText.GetComponent<Animator>().Play("SubtitleOff");
        BorrarLuego.prueba(chain);
        yield return new WaitForEndOfFrame();
        _AudioDialogo.Play();
        BorrarLuego.prueba2();
        if (!dialogOn){
            dialogOn = true;
            FadeInDialoguePanel(outputText);
        }
        yield return new WaitForEndOfFrame();
        outputText.GetComponent<Animator>().Play("SubtitleOn");
        Animator Arrow = outputText.transform.parent.parent.GetChild(1).GetComponent<Animator>();
        Arrow.Play("Parpadeo");
        SwitchMattTos();
        outputText.text = chain;
        StartCoroutine(StopChain());
        yield return new WaitUntil(() => CancelChain);
        SwitchMattIdle();
        CancelChain = false;
        outputText.text = string.Empty;
        pause = false;
	}
	/// <summary>
	/// Like WriteChainDialog up to the click. It then turns Matt toward the cat and hands over to
	/// WriteChainMrCatDialog, leaving pause set until that coroutine clears it.
	/// </summary>
	private IEnumerator WriteChainDialogWithFinalMiau(Text outputText, string chain){
        pause = true;
        outputText.GetComponent<Animator>().Play("SubtitleOff");
        BorrarLuego.prueba(chain);
        yield return new WaitForEndOfFrame();
        _AudioDialogo.Play();
        BorrarLuego.prueba2();
        if (!dialogOn){
            dialogOn = true;
            FadeInDialoguePanel(outputText);
        }
        yield return new WaitForEndOfFrame();
        outputText.GetComponent<Animator>().Play("SubtitleOn");
        Animator Arrow = outputText.transform.parent.parent.GetChild(1).GetComponent<Animator>();
        Arrow.Play("Parpadeo");
        SwitchMattHablar();        
        outputText.text = chain;
        StartCoroutine(StopChain());
        yield return new WaitUntil(() => CancelChain);        
        CancelChain = false;        
        StartCoroutine(WriteChainMrCatDialog());
        Anim_Matt.Play("DePie_MirarGato");
        outputText.text = string.Empty;
        FadeOutDialoguePanel(_Dialogue);
    }

    /// <summary>
    /// Shows "Meow" on the cat panel for 1.5 seconds, then hides it and clears pause for the
    /// waiting stage. The tail animation starts 2 seconds later.
    /// </summary>
    private IEnumerator WriteChainMrCatDialog(){
        _MrCatDialoguePanel.text = string.Empty;
        _MrCatDialoguePanel.GetComponent<Animator>().Play("SubtitleOn");
        Animator Panel = _MrCatDialoguePanel.transform.parent.parent.GetComponent<Animator>();
        Panel.Play("SubtitlePanelin");
        Anim_Cat.Play("Gato_Miau");
        _MrCatDialoguePanel.text = "Meow";
        yield return new WaitForSeconds(1.5f);
        _MrCatDialoguePanel.GetComponent<Animator>().Play("SubtitleOff");
        Panel.Play("SubtitlePanel");
        pause = false;
        yield return new WaitForSeconds(2);
        Anim_Cat.Play("Gato_MoviendoCola");
    }

    /// <summary>
    /// Same meow display, but it moves the panel's x to -340 and keeps its y. It leaves pause
    /// alone, so it can play outside the dialogue flow.
    /// </summary>
    private IEnumerator GatoMiau(){
        _MrCatDialoguePanel.text = string.Empty;
        _MrCatDialoguePanel.GetComponent<Animator>().Play("SubtitleOn");
        Animator Panel = _MrCatDialoguePanel.transform.parent.parent.GetComponent<Animator>();
        Panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-340, Panel.GetComponent<RectTransform>().anchoredPosition.y);
        Panel.Play("SubtitlePanelin");
        _MrCatDialoguePanel.text = "Meow";
        yield return new WaitForSeconds(1.5f);
        _MrCatDialoguePanel.GetComponent<Animator>().Play("SubtitleOff");
        Panel.Play("SubtitlePanel");
    }

    #endregion

    #region StopChainSomething


    public void StartGatoMiauCorroutine(){
        StartCoroutine(GatoMiau());
    }

    /// <summary>
    /// Clears CancelChain, waits for a left-button press and sets the flag. GetMouseButtonDown is
    /// true only in the frame of the press, so each run waits for a new click.
    /// </summary>
    private IEnumerator StopChain(){
        CancelChain = false;
        yield return new WaitWhile(() => !Input.GetMouseButtonDown(0));
        CancelChain = true;
    }

    #endregion

    #region ManagerScanner

    /// <summary>
    /// Shows one scanner description for a node and waits for a click. It then closes the scanner
    /// text panel and turns the noise back on.
    /// </summary>
    private IEnumerator ScannerWriteChain(Text outputText, string _node){
        OpenTextClarisseInterface();
        outputText.text = string.Empty;
		outputText.text = _TextManager.GetTextScannerDescription(_node);
        StartCoroutine(StopChain());		
		yield return new WaitUntil(() => CancelChain);
        StopCoroutine("StopChain");
        _ScannerObjectTrigger.CloseScannerTextPanel();
        EnableClarisseNoise();
    }
	/// <summary>
	/// The loop runs while _line &lt;= nLines, so nLines + 1 lines are shown. For "Matt" with 3
	/// these are Line_0 to Line_3. CancelChain is cleared after each click so the next line waits
	/// for a fresh click.
	/// </summary>
	private IEnumerator ScannerWriteChain(Text outputText, string _node, int nLines){
        OpenTextClarisseInterface();
        int _line = 0;
        while (_line <= nLines){
            outputText.text = _TextManager.GetTextScannerDescription(_node, "Line_" + _line);
            _line++;
            StartCoroutine(StopChain());
            yield return new WaitUntil(() => CancelChain);
            StopCoroutine("StopChain");
            CancelChain = false;
            yield return new WaitForSeconds(0.2f);
        }
        // Only the "Matt" scan closes the scanner and clears ExitMattScanner, which releases
        // ScannMatt.
        if (_node == "Matt"){
            yield return new WaitForSeconds(2);
            _PlayerScript.DisableScannerMode();
            _PlayerScript.CloseScannerTextPanel();
            ExitMattScanner = false;
        }
        CloseTextClarisseInterface();
    }

    /// <summary>
    /// Shows nLines lines (Line_0 to Line_4 for 5). During the main device scan each line is
    /// bracketed by Explication and ExitExplication with cont, which runs -2, -1, 0, 1, 2.
    /// </summary>
    private IEnumerator ScannerWriteLineByLineChain(Text outputText, string _node, int nLines){
        OpenTextClarisseInterface();
        int _line = 0;
        int cont = -2;
        while(_line < nLines){
            if (ScanMainDevice){
                _MaquinaCentralScript.Explication(cont);
            }
            // StopChain starts before the text is set and clears CancelChain at once, so the wait
            // below needs a new click for every line.
            StartCoroutine(StopChain());
            outputText.text = string.Empty;
            outputText.text += _TextManager.GetTextScannerDescription(_node, "Line_" + _line);
            // Turns literal backslash-n pairs in the stored text into real line breaks.
            outputText.text = outputText.text.Replace("\\n", "\n");
            _line++;
            yield return new WaitUntil(() => CancelChain);
            if (ScanMainDevice)
            {
                _MaquinaCentralScript.ExitExplication(cont);
                cont++;
            }
            yield return new WaitForSeconds(0.2f);
        }
        _ScannerObjectTrigger.CloseScannerTextPanel();
        // Clearing ScanMainDevice here is half of what CheckingComputer waits for.
        if (ScanMainDevice){
            _PlayerScript.DisableScannerMode();
            ScanMainDevice = false;
        }
        CloseTextClarisseInterface();
    }

    /// <summary>
    /// Handles a scan by object name. The first scan shows the full description and marks the
    /// object as known. Later scans show "Second_Scan". Unknown names show no text but still run
    /// the panel code after the switch.
    /// </summary>
    private void Scann(string ObjectScanned){
		switch(ObjectScanned){
		  case "Matt":
              if (!InfoMatt){
                   // Clearing this releases ScannMatt's first wait.
                   FirsMattScan = false;
                   StartCoroutine(ScannerWriteChain(_ScannerText, "Matt", 3));
				    InfoMatt = true;
			  }
			  else{StartCoroutine(ScannerWriteChain(_ScannerText, "Second_Scan"));}
		      break;
		  case "Cat":
              if (!InfoCat){
				   StartCoroutine(ScannerWriteChain(_ScannerText, "Cat"));
				   InfoCat = true;
			  }else{StartCoroutine(ScannerWriteChain(_ScannerText, "Second_Scan"));}
		      break;
		  case "Bateria":
              if (!InfoBateria){
				   StartCoroutine(ScannerWriteChain(_ScannerText, "Bateria"));
				   InfoBateria = true;
			  }else{StartCoroutine(ScannerWriteChain(_ScannerText, "Second_Scan"));}
		      break;
		  case "Monitor":
              if (!InfoMonitor){
				   StartCoroutine(ScannerWriteChain(_ScannerText, "Monitor"));
				   InfoMonitor = true;
			  }else{StartCoroutine(ScannerWriteChain(_ScannerText, "Second_Scan"));}
		      break;
		  case "Estanteria":
              if (!InfoEstanteria){
				   StartCoroutine(ScannerWriteChain(_ScannerText, "Estanteria"));
				   InfoEstanteria = true;
			  }else{StartCoroutine(ScannerWriteChain(_ScannerText, "Second_Scan"));}
		      break;
		  case "Maceta":
              if (!InfoMaceta){
				   StartCoroutine(ScannerWriteChain(_ScannerText, "Maceta"));
				   InfoMaceta = true;
			  }else{StartCoroutine(ScannerWriteChain(_ScannerText, "Second_Scan"));}
		      break;
		  case "MaquinaAnalisis":
              if (!InfoMaquinaAnalisis){
				   StartCoroutine(ScannerWriteChain(_ScannerText, "MaquinaAnalisis"));
				   InfoMaquinaAnalisis = true;
			  }else{StartCoroutine(ScannerWriteChain(_ScannerText, "Second_Scan"));}
		      break;
		  case "MaquinaCentral":
              if (!InfoMaquinaCentral){
                // The panel opens only while the main device scan stage is active. The first scan
                // always clears CheckMainDevice.
                if (ScanMainDevice){
                    MainDevicePanel.SetActive(true);
                }
                InfoMaquinaCentral = true;
                CheckMainDevice = false;
                StartCoroutine(ScannerWriteLineByLineChain(_ScannerText, "MaquinaCentral", 5));
			  }else{StartCoroutine(ScannerWriteChain(_ScannerText, "Second_Scan"));}
		      break;
		  default:
			  break;
		}
        // Opens the left module with the Clarisse sprite. If the second child of
        // _SelectScannedFile has a child with the scanned name, that child is activated.
        _ScannerButtonPanel.ActivarModuloIzquierda();
        _ScannerButtonPanel.ModuloIzquierda.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = CuadroClarisseDialogue;
        _ScannerButtonPanel.OnPointerEnter();
        if (_SelectScannedFile.transform.GetChild(1).FindChild(ObjectScanned)){
            _SelectScannedFile.transform.GetChild(1).FindChild(ObjectScanned).gameObject.SetActive(true);
        }
	}

    /// <summary>
    /// For an already scanned object it shows "Si_Scan" and activates the information view.
    /// Otherwise it shows "No_Scan". Unknown names do nothing.
    /// </summary>
    public void ObjectInformation(string information){
        switch (information){
            case "Matt":
                if (InfoMatt) {
                    StartCoroutine(DisplayInformation(_ScannerText, "Si_Scan"));
                    _ScannerObjectTrigger.ActivateInformation();
                }else{
                    StartCoroutine(DisplayInformation(_ScannerText, "No_Scan"));
                }
                break;
            case "Cat":
                if (InfoCat) {
                    StartCoroutine(DisplayInformation(_ScannerText, "Si_Scan"));
                    _ScannerObjectTrigger.ActivateInformation();
                }else{
                    StartCoroutine(DisplayInformation(_ScannerText, "No_Scan"));
                }
                break;
            case "Bateria":
                if (InfoBateria) {
                    StartCoroutine(DisplayInformation(_ScannerText, "Si_Scan"));
                    _ScannerObjectTrigger.ActivateInformation();
                }else{
                    StartCoroutine(DisplayInformation(_ScannerText, "No_Scan"));
                }
                break;
            case "Monitor":
                if (InfoMonitor) {
                    StartCoroutine(DisplayInformation(_ScannerText, "Si_Scan"));
                    _ScannerObjectTrigger.ActivateInformation();
                }else{
                    StartCoroutine(DisplayInformation(_ScannerText, "No_Scan"));
                }
                break;
            case "Estanteria":
                if (InfoEstanteria) {
                    StartCoroutine(DisplayInformation(_ScannerText, "Si_Scan"));
                    _ScannerObjectTrigger.ActivateInformation();
                }else{
                    StartCoroutine(DisplayInformation(_ScannerText, "No_Scan"));
                }
                break;
            case "Maceta":
                if (InfoMaceta) {
                    StartCoroutine(DisplayInformation(_ScannerText, "Si_Scan"));
                    _ScannerObjectTrigger.ActivateInformation();
                }else{
                    StartCoroutine(DisplayInformation(_ScannerText, "No_Scan"));
                }
                break;
            case "MaquinaAnalisis":
                if (InfoMaquinaAnalisis) {
                    StartCoroutine(DisplayInformation(_ScannerText, "Si_Scan"));
                    _ScannerObjectTrigger.ActivateInformation();
                }else{
                    StartCoroutine(DisplayInformation(_ScannerText, "No_Scan"));
                }
                break;
            case "MaquinaCentral":
                if (InfoMaquinaCentral) {
                    StartCoroutine(DisplayInformation(_ScannerText, "Si_Scan"));
                    _ScannerObjectTrigger.ActivateInformation();
                }else{
                    StartCoroutine(DisplayInformation(_ScannerText, "No_Scan"));
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows a System text from the Tutorial set and waits for a click. It then waits 0.2 seconds,
    /// turns DialogueOn off, restores the noise and closes the panel.
    /// </summary>
    private IEnumerator DisplayInformation(Text outputText, string _node){
        OpenTextClarisseInterface();
        outputText.text = _TextManager.GetTextDialogues("Tutorial", "System", _node);
        _ScannerObjectTrigger.ActivateInformation();
        StartCoroutine(StopChain());
        yield return new WaitUntil(() => CancelChain);
        StopCoroutine("StopChain");
        yield return new WaitForSeconds(0.2f);
        ScannerButtonPanel.DialogueOn = false;
        EnableClarisseNoise();
        _ScannerObjectTrigger.CloseScannerTextPanel();
    }

    /// <summary>
    /// Only one Disobey runs at a time. dObey stays true until the running one ends.
    /// </summary>
    public void LaunchDisobey(){
        if (!dObey){
            StartCoroutine(Disobey(_ScannerText));
        }
    }
    public void LaunchDisobey(string action){
        if (!dObey){
            StartCoroutine(Disobey(_ScannerText, action));
        }
    }

    public void LaunchDisobeyByLines(string action, int lines){
        if (!dObey)
        {
             StartCoroutine(Disobey(_ScannerText, action, lines));
        }
    }

    /// <summary>
    /// Random.Range(52, 54) with ints gives 52 or 53, so the line is Doctor.Ini_52 or
    /// Doctor.Ini_53, shown with the Matt sprite.
    /// </summary>
    private IEnumerator Disobey(Text outputText){
        OpenTextClarisseInterface();
        dObey = true;
        int rand = Random.Range(52, 54);
        ClarisseInterfaceImage.sprite = CuadroMattDialogue;
        outputText.text = _TextManager.GetTextDialogues("Tutorial", "Doctor", "Doctor.Ini_" + rand);
        _ScannerButtonPanel.OnPointerEnter();
        StartCoroutine(StopChain());
        yield return new WaitUntil(() => CancelChain);
        StopCoroutine("StopChain");
        yield return new WaitForSeconds(0.2f);
        CloseTextClarisseInterface();
        dObey = false;
    }
    /// <summary>
    /// The key is "Doctor." + action, for example "Ini_62" gives Doctor.Ini_62.
    /// </summary>
    private IEnumerator Disobey(Text outputText, string action){
        OpenTextClarisseInterface();
        dObey = true;
        ClarisseInterfaceImage.sprite = CuadroMattDialogue;
        outputText.text = _TextManager.GetTextDialogues("Tutorial", "Doctor", "Doctor." + action);
        _ScannerButtonPanel.OnPointerEnter();
        StartCoroutine(StopChain());
        yield return new WaitUntil(() => CancelChain);
        StopCoroutine("StopChain");
        yield return new WaitForSeconds(0.2f);
        CloseTextClarisseInterface();
        dObey = false;
    }

    /// <summary>
    /// Numbering starts at 59 and goes up after each click. ("Ini_", 3) shows Doctor.Ini_59, Ini_60
    /// and Ini_61 in turn.
    /// </summary>
    private IEnumerator Disobey(Text outputText, string action, int lines){
        OpenTextClarisseInterface();
        dObey = true;
        int numb = 59;
        ClarisseInterfaceImage.sprite = CuadroMattDialogue;
        _ScannerButtonPanel.OnPointerEnter();
        for (int i = 0; i < lines; i++) {
            Debug.Log("Doctor." + action + numb);
            outputText.text = _TextManager.GetTextDialogues("Tutorial", "Doctor", "Doctor." + action + numb);
            StartCoroutine(StopChain());
            yield return new WaitUntil(() => CancelChain);
            StopCoroutine("StopChain");
            yield return new WaitForSeconds(0.2f);
            numb++;
        }
        CloseTextClarisseInterface();
        dObey = false;
    }

    /// <summary>
    /// Guarded like LaunchDisobey: a pop-up requested while one is showing is dropped.
    /// </summary>
    public void LaunchSystemPopUp(string action){
        if (!SystemPopUp)
        {
            StartCoroutine(ClarissePopUp(_ScannerText, action));
        }
    }

    /// <summary>
    /// Shows the System.Error text with the Clarisse sprite and activates the text's grandparent
    /// object. After a click it deactivates that object and clears the guard.
    /// </summary>
    private IEnumerator ClarissePopUp(Text outputText, string action){
        OpenTextClarisseInterface();
        SystemPopUp = true;
        ClarisseInterfaceImage.sprite = CuadroClarisseDialogue;
        outputText.text = _TextManager.GetTextDialogues("Tutorial", "System", "System.Error");
        _ScannerButtonPanel.OnPointerEnter();
        outputText.transform.parent.parent.gameObject.SetActive(true);
        StartCoroutine(StopChain());
        yield return new WaitUntil(() => CancelChain);
        StopCoroutine("StopChain");
        yield return new WaitForSeconds(0.2f);
        outputText.transform.parent.parent.gameObject.SetActive(false);
        SystemPopUp = false;
        EnableClarisseNoise();
        CloseTextClarisseInterface();
    }
    
    /// <summary>
    /// Shared by every scanner-side text. It hides the noise, plays the notification and marks the
    /// dialogue as open. It also shows the blinking arrow.
    /// </summary>
    private void OpenTextClarisseInterface(){
        DisableClarisseNoise();
        NotificationClarisseAudio.GetNotificationClarisseAudio().PlayNotify();        
        ScannerButtonPanel.DialogueOn = true;
        FlechitaText.SetActive(true);
        FlechitaText.GetComponent<Animator>().Play("Parpadeo");
    }

    /// <summary>
    /// Reverses the open: marks the dialogue closed, collapses the button panel and turns the noise
    /// back on.
    /// </summary>
    private void CloseTextClarisseInterface(){
        ScannerButtonPanel.DialogueOn = false;
        _ScannerButtonPanel.OnPointerExit();
        EnableClarisseNoise();
    }

	#endregion


    /// <summary>
    /// Moves the subtitle panel, which is the grandparent of _Dialogue, to an anchored position.
    /// </summary>
    private void SetSubtitlePosition(float posX, float posY){
        RectTransform sub = _Dialogue.transform.parent.parent.GetComponent<RectTransform>(); 
        sub.anchoredPosition = new Vector2(posX, posY);
    }

    /// <summary>
    /// Uses the same hierarchy as the writers: the panel Animator is two levels above the text, and
    /// the arrow is on the panel's second child.
    /// </summary>
    private void FadeInDialoguePanel(Text outputText){
		Animator Panel = outputText.transform.parent.parent.GetComponent<Animator>();
		Animator Arrow = Panel.transform.GetChild(1).GetComponent<Animator>();
		Panel.Play("SubtitlePanelin");
		Arrow.Play("FlechitaIn");
	}
	/// <summary>
	/// Also resets dialogOn, so the next writer fades the panel in again.
	/// </summary>
	private void FadeOutDialoguePanel(Text outputText){
        dialogOn = false;
		Animator Panel = outputText.transform.parent.parent.GetComponent<Animator>();
		Animator Arrow = Panel.transform.GetChild(1).GetComponent<Animator>();		
		Arrow.Play("FlechitaOut");
		outputText.GetComponent<Animator>().Play("SubtitleOff");
		Panel.Play("SubtitlePanel");
	}

	/// <summary>
	/// Idle pose for each MattPosition. Values outside 0 to 5 keep the current animation.
	/// </summary>
	private void SwitchMattIdle()
	{
        switch (MattPosition){
            case 0:
                Anim_Matt.Play("Sentado_Idle");
                break;
            case 1:
                Anim_Matt.Play("DePie_Idle");
                break;
            case 2:
                Anim_Matt.Play("Trabajando_IdleIdle");
                break;
            case 3:
                Anim_Matt.Play("DePie_Pensativo_Idle");
                break;
            case 4:
                Anim_Matt.Play("DePie_Senyalar_BajarBrazo");
                break;
            case 5:
                Anim_Matt.Play("DePie_Puño_Idle");
                break;
            default:
                break;
        }
	}
	/// <summary>
	/// Talking pose for each MattPosition. It is called as each line appears.
	/// </summary>
	private void SwitchMattHablar()
	{
		switch (MattPosition){
			case 0:
				Anim_Matt.Play("Sentado_Hablar");
				break;
			case 1:
				Anim_Matt.Play("DePie_Hablar");
				break;
			case 2:
				Anim_Matt.Play("Trabajando_ApagaLuz_Hablar");
				break;
			case 3:
				Anim_Matt.Play("DePie_Pensativo_Hablar");
				break;
			case 4:
				Anim_Matt.Play("DePie_Senyalar_Hablar");
				break;
			case 5:
				Anim_Matt.Play("DePie_Puño_hablar");
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Laugh pose. Positions 1, 3 and 4 share DePie_Reir. Positions 2 and 5 keep the current pose.
	/// </summary>
	private void SwitchMattReir()
	{
		switch (MattPosition){
			case 0:
				Anim_Matt.Play("Sentado_Reir");
				break;
			case 1:
				Anim_Matt.Play("DePie_Reir");
				break;
			case 2:
				//Quedarse quieto
				break;
			case 3:
				Anim_Matt.Play("DePie_Reir");
				break;
			case 4:
				Anim_Matt.Play("DePie_Reir");
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Cough pose exists only for positions 1 and 2.
	/// </summary>
	private void SwitchMattTos()
	{
		switch (MattPosition){
			case 0:
				//Quedarse quieto
				break;
			case 1:
				Anim_Matt.Play("DePie_Toser");
				break;
			case 2:
				Anim_Matt.Play("Trabajando_Tos");
				break;
			default:
				break;
		}
	}

    /// <summary>
    /// Restores audio, turns off the RGB filter and plays the power-on animations after the
    /// blackout.
    /// </summary>
    private void TurnOnScene(){
        _AudioGenerador.mute = false;
        _AudioGenerador.Play();
        SoundManager._AmbientMusic.Play();
        Camera.main.GetComponent<CameraFilterPack_Color_RGB>().enabled = false;
        Anim_Monitor.Play("Encendido");
        Anim_Maceta.Play("Encendido");
        Anim_Bateria.Play("Encendido");
        Anim_MaquinaCentral.Play("Encendiendose");
        Anim_Luces.Play("Encendido");
        Anim_Fondo.Play("Encendido");
    }

	/// <summary>
	/// Blackout: mutes the generator and neon audio, stops the ambient music and enables the RGB
	/// filter. It then plays the off animations, including the cat waking up.
	/// </summary>
	private void TurnOffScene()
    {
        _AudioGenerador.mute = true;
        _AudioNeon.mute = true;
        SoundManager._AmbientMusic.Stop();
		Anim_PanelNegro.Play ("Base");
        Camera.main.GetComponent<CameraFilterPack_Color_RGB>().enabled = true;
		Anim_Monitor.Play ("Apagandose");
		Anim_Estanteria.Play ("Apagado");
		Anim_Maceta.Play ("Apagado");
		Anim_Bateria.Play ("Apagado");
		Anim_MaquinaCentral.Play ("Apagandose");
		Anim_Fondo.Play ("Apagado");
		Anim_Cat.GetComponent<MrCatScript> ().enabled = true;
		Anim_Cat.Play ("Gato_Durmiendo_Despertarse");
	}

	/// <summary>
	/// Final blackout. The side machines play Apagandose only when their device flag has been
	/// cleared, which happens after that device's check.
	/// </summary>
	private void TurnOffSceneFinal()
	{
        _AudioGenerador.mute = true;
        SoundManager._IntroMusicCanal2.mute = true;
        Anim_PanelNegro.Play ("Base");
        Camera.main.GetComponent<CameraFilterPack_Color_RGB>().enabled = true;
		Anim_Luces.Play ("Apagado");
		Anim_Monitor.Play ("Apagandose");
		Anim_Estanteria.Play ("Apagado");
		Anim_Maceta.Play ("Apagado");
		Anim_Bateria.Play ("Apagado");
		Anim_MaquinaCentral.Play ("Apagandose");
		Anim_Fondo.Play ("Apagado");
        if (!_CheckArmDevice){
            Anim_MaquinaIzquierda.Play("Apagandose");
        }
        if (!_CheckLaserDevice){
            Anim_MaquinaDerecha.Play("Apagandose");
        }
        Anim_Cat.GetComponent<MrCatScript>().enabled = true;
		Anim_Cat.Play ("Gato_Durmiendo_Despertarse");
	}

    /// <summary>
    /// Lowers the scene audio to 0.2 while an interface is open. InterfaceModeOff sets it back to
    /// 1.
    /// </summary>
    public void InterfaceModeOn(){
        interfaceMode = true;
        _AudioGenerador.volume = 0.2f;
        _AudioNeon.volume = 0.2f;
        SoundManager._AmbientMusic.volume = 0.2f;
        _AudioMatt.volume = 0.2f;
    }
    public void InterfaceModeOff(){
        interfaceMode = false;
        _AudioGenerador.volume = 1;
        _AudioNeon.volume = 1;
        SoundManager._AmbientMusic.volume = 1;
        _AudioMatt.volume = 1;
    }

    /// <summary>
    /// Adds one to the unread count, plays the monitor message animation, generates the mail in the
    /// inbox and notifies _SO_Manager.
    /// </summary>
    public void NewMail(string rem, int i) {
		nMessageUnRead++;
		Anim_Monitor.Play("MessageInicio");
		MailInbox.GenerateMail(rem, i);
        _SO_Manager.NewMail();
	}

    /// <summary>
    /// Asks the monitor's MonitorAnimScript to update its unread text.
    /// </summary>
    public void RefreshMails() {
        Anim_Monitor.GetComponent<MonitorAnimScript>().GetUnReadText();
    }

    public void switchImageToClarisse() {
        _ScannerButtonPanel.ModuloIzquierda.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = CuadroClarisseDialogue;
    }

    /// <summary>
    /// Turns on the avatar noise animation and the noise text shown when no scanner text is open.
    /// </summary>
    private void EnableClarisseNoise() {
        AvatarNoise.enabled = true;
        TextClariseNoise.SetActive(true);
    }

    private void DisableClarisseNoise() {
        AvatarNoise.enabled = false;
        TextClariseNoise.SetActive(false);
    }
}
