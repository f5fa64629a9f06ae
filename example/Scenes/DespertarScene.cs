// The room "Despertar" (Scene04), as its Unity scene file would be: the camera with its filters, the managers, the
// intro, the AI's text, Clarisse's interface, the subtitle panels, the room's objects with their colliders and
// sounds, the PC, the main device and its canvases. World and screen coordinates are the same: the room's
// objects lie around (0, 0) (Matt at (0, 0), the cat at (-4, -2), the main device at (0, 6)…).
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build makes the whole room and wires each component's fields; OpenDevice then drives simulated
/// input to open one device canvas, and Thing and Subtitle build the repeated room objects and
/// subtitle panels.
/// </summary>
public static class DespertarScene
{
    /// <summary>
    /// Every field must be assigned before Build returns, since Host.LoadScene runs Awake and
    /// OnEnable only afterwards.
    /// </summary>
    public static void Build()
    {
        // Built without a RectTransform, like the room's other world objects, while the UI objects
        // keep the default RectTransform.
        var cam = Make.Obj("MainCamera", rect: false);
        cam.tag = "MainCamera";
        Make.Add<Camera>(cam);
        // The filters start off; GlitchesContScript finds the Glitch1 filter with GetComponent on
        // its own object, so both must stay on the camera.
        Make.Add<CameraFilterPack_TV_VHS_Rewind>(cam).enabled = false;
        Make.Add<CameraFilterPack_FX_Glitch1>(cam).enabled = false;
        Make.Add<CameraFilterPack_Color_RGB>(cam).enabled = false;
        Make.Add<GlitchesContScript>(cam);
        Make.Add<EdgeFilterScript>(cam).enabled = false;

        var sounds = Make.Obj("SoundManager", rect: false);
        Make.Add<AudioSource>(sounds);
        Make.Add<SoundManager>(sounds);
        var texts = Make.Add<TextManager>("TextManager");
        // The five text files load from Resources by fixed paths under Texts.
        texts.text_dialogues = Resources.Load<TextAsset>("Texts/Dialogues");
        texts.text_documents = Resources.Load<TextAsset>("Texts/Documents");
        texts.text_mails = Resources.Load<TextAsset>("Texts/Mails");
        texts.text_objects_description = Resources.Load<TextAsset>("Texts/ObjectsDescription");
        texts.text_interface = Resources.Load<TextAsset>("Texts/Interface");
        // Kept for the language buttons, which call its StartGame.
        var game = Make.Add<GameManager>("GameManager");
        Make.Add<ClarisseInterfaceMenuManager>("ClarisseInterfaceMenuManager");
        var scanner = Make.Add<ScannerObjectTrigger>("ScannerObjectTrigger");
        var player = Make.Add<PlayerScript>("Player");
        player.enabled = false;
        player._AudioScannerButtonSwap = Make.Add<AudioSource>(player.gameObject);
        // Sprites are made by name; the Scanner one is also the scanner button's first image.
        player.Normal = new Sprite("Normal");
        player.Scanner = new Sprite("Scanner");
        var ev = Make.Add<EventManager>("GameController");
        ev.tag = "GameController";

        var audio = Make.Obj("Audio", rect: false).transform;
        // Each channel is an object holding an AudioSource and, on the same object, a
        // SceneObjectsAudioScript.
        foreach (var channel in new[] { "AmbientMusic", "IntroMusicCanal1", "IntroMusicCanal2", "OndaCanal1", "OndaCanal2", "OndaCanal3", "AssembleCanal", "DevicesCanal" })
            Make.Add<SceneObjectsAudioScript>(Make.Add<AudioSource>(channel, audio).gameObject);
        ev._AudioGenerador = Make.Add<AudioSource>("Generador", audio);
        ev._AudioNeon = Make.Add<AudioSource>("Neon", audio);
        ev._AudioDialogo = Make.Add<AudioSource>("Dialogo", audio);
        // Each clip is loaded by its source's object name, so Generador loads Sounds/Generador;
        // renaming one of these objects changes its clip.
        foreach (var s in new[] { ev._AudioGenerador, ev._AudioNeon, ev._AudioDialogo })
            s.clip = Resources.Load<AudioClip>("Sounds/" + s.name);

        // The room
        ev.Anim_Matt = Thing<MattAudioAnim>("Matt", 0, 0, 2, 4);
        // Matt's object thus carries the collider, AudioSource, sound script and Animator from
        // Thing plus these two scripts.
        Make.Add<MattAnimScript>(ev.Anim_Matt.gameObject);
        Make.Add<AnimEventScript>(ev.Anim_Matt.gameObject);
        ev.Anim_Matt.CurrentState = "Sentado_Idle";
        // The AudioSource that Thing added is reused as Matt's audio source.
        ev._AudioMatt = ev.Anim_Matt.GetComponent<AudioSource>();
        ev.Anim_Cat = Thing<CatAudioAnim>("Cat", -4, -2, 1, 1);
        Make.Add<MrCatScript>(ev.Anim_Cat.gameObject).enabled = false;
        ev.Anim_Cat.CurrentState = "Gato_Durmiendo";
        ev.Anim_Monitor = Thing<MonitorAudioAnim>("Monitor", 4, 1, 2, 2);
        ev.Anim_Estanteria = Thing<DiariosAnimSound>("Estanteria", -7, 2, 2, 3);
        ev.Anim_Maceta = Thing<MacetaAudioAnim>("Maceta", -6, -2, 1, 1);
        ev.Anim_Bateria = Thing<BateriaAudioAnim>("Bateria", 7, -2, 1, 1);
        // The analysis machine's animator is not stored on the event manager.
        Thing<MaquinaAnalisisAudioAnim>("MaquinaAnalisis", 8, 2, 2, 2);
        ev.Anim_MaquinaCentral = Thing<MaquinaCentralAudioAnim>("MaquinaCentral", 0, 6, 3, 2);
        // The main device is the MaquinaCentral object at (0, 6), the point OpenDevice clicks.
        var device = ev.Anim_MaquinaCentral.gameObject;
        var trigger = Make.Add<ScannerMainDeviceTrigger>(device);
        var selection = Make.Add<MaquinaCentralSelection>(device);
        // Three hidden highlight children, in the order Brazo, Laser, Generador.
        selection.Parts = new[] { Make.Obj("BrazoHighlight", device.transform, false), Make.Obj("LaserHighlight", device.transform, false), Make.Obj("GeneradorHighlight", device.transform, false) };
        ev.Anim_MaquinaIzquierda = Make.Add<Animator>("MaquinaIzquierda");
        ev.Anim_MaquinaDerecha = Make.Add<Animator>("MaquinaDerecha");
        ev.Anim_Soldador = Make.Add<Animator>("Soldador");
        ev.Anim_Brazo = Make.Add<Animator>("Brazo");
        // All five device objects get the same sound script.
        foreach (var d in new Component[] { ev.Anim_MaquinaCentral, ev.Anim_MaquinaIzquierda, ev.Anim_MaquinaDerecha, ev.Anim_Soldador, ev.Anim_Brazo })
            Make.Add<AnimDevicesSoundScript>(d.gameObject);
        ev.Anim_Luces = Make.Add<Animator>("Luces");
        Make.Add<AudioSource>(ev.Anim_Luces.gameObject);
        Make.Add<LucesAnimSound>(ev.Anim_Luces.gameObject);
        ev.Anim_Fondo = Make.Add<Animator>("Fondo");
        ev.Anim_PanelNegro = Make.Add<Animator>("PanelNegro");
        Make.Add<AudioSource>(ev.Anim_PanelNegro.gameObject).clip = Resources.Load<AudioClip>("Sounds/Glitch");
        Make.Add<Glitch>(ev.Anim_PanelNegro.gameObject);
        ev.Anim_PanelTransition = Make.Add<Animator>("PanelTransition");
        ev.StartGame = Make.Obj("StartGame", active: false);
        Make.Add<Animator>(ev.StartGame);
        Make.Add<StartGameAnimScript>(ev.StartGame);
        Make.Add<AudioSource>(Make.Add<MegaGlitchSound>("MegaGlitch").gameObject);

        // The intro and the AI's text; the IA's parent's child 0 is Clarisse's interface, shown when the text ends
        var intro = Make.Add<IntroGame>("Intro");
        Make.Add<IntroSoundScript>(intro.gameObject);
        // Only the prompt is shown at first; the help panel and the language choice start hidden.
        intro.Press = Make.Txt("Press", intro.transform, "Press any key").gameObject;
        intro.Panel = Make.Txt("Help", intro.transform, "Tab: help. Click: next line. Scanner button: scan.").gameObject;
        intro.Panel.SetActive(false);
        intro.Idioma = Make.Obj("Idioma", intro.transform, false);
        // Each language button passes its name to GameManager.StartGame, which switches the texts,
        // hides the intro and starts the AI's intro text.
        Make.Btn("English", intro.Idioma.transform, () => game.StartGame("English"));
        Make.Btn("Spanish", intro.Idioma.transform, () => game.StartGame("Spanish"));
        var ui = Make.Obj("Interfaz").transform;
        // ClarisseUI is made before IA so that it is child 0 of Interfaz.
        var clarisse = Make.Obj("ClarisseUI", ui, false).transform;
        var ia = Make.Add<IA_InterfaceText>("IA", ui);
        Make.Add<AudioSource>(ia.gameObject);
        Make.Add<Animator>(ia.gameObject);
        ia.Interface = Make.Txt("Text", Make.Obj("Panel", ia.transform).transform);

        // Clarisse's side panel: scanner button, her module (noise, avatar, scan text, arrow)
        var side = Make.Add<ScannerButtonPanel>("ScannerButtonPanel", clarisse);
        ev.ScannerButtonPanelObject = side.gameObject;
        // With raycastTarget off, the panel's image is left out of UI raycasts, so it catches no
        // clicks.
        Make.Add<Image>(side.gameObject).raycastTarget = false;
        Make.Add<Animator>(side.gameObject);
        // The same button object is both the player's ScannerButton and the panel's, and it starts
        // hidden.
        player.ScannerButton = Make.Btn("ScannerButton", side.transform, player.SwitchScannerMode);
        player.ScannerButton.GetComponent<Image>().sprite = player.Scanner;
        player.ScannerButton.gameObject.SetActive(false);
        side.ScannerButton = player.ScannerButton.gameObject;
        side.ModuloIzquierda = Make.Obj("ModuloIzquierda", side.transform, false);
        var module = side.ModuloIzquierda.transform;
        ev.TextClariseNoise = Make.Obj("TextNoise", module);
        ev.AvatarNoise = Make.Add<Animator>("Avatar", module);
        ev.ClarisseInterfaceImage = Make.Add<Image>("Cuadro", ev.AvatarNoise.transform);
        ev.CuadroMattDialogue = new Sprite("CuadroMatt");
        ev.CuadroClarisseDialogue = new Sprite("CuadroClarisse");
        // The scan panel is both the scanner trigger's PanelTextScanner and the holder of
        // Marco/ScannerText.
        var scanPanel = Make.Obj("ScanTextPanel", module, false);
        scanner.PanelTextScanner = scanPanel;
        ev._ScannerText = Make.Txt("ScannerText", Make.Obj("Marco", scanPanel.transform).transform);
        ev.FlechitaText = Make.Obj("Flechita", module, false);
        Make.Add<Animator>(ev.FlechitaText);
        // This counter's Text is also the monitor's unread count.
        ev.MailsCount = Make.Txt("MailsCount", clarisse, "0").gameObject;
        ev._SelectScannedFile = Make.Add<SelectScannedFile>("ScannedFiles", clarisse);
        Make.Add<AudioSource>(ev._SelectScannedFile.gameObject);
        Make.Add<ScannedFilesAnimSound>(ev._SelectScannedFile.gameObject);
        Make.Txt("Title", ev._SelectScannedFile.transform, "Files");
        var files = Make.Obj("List", ev._SelectScannedFile.transform).transform;
        // One hidden button per scanned object, named as the room object; each lambda captures its
        // own f, since a foreach variable is new on each pass, so each button asks
        // ObjectInformation about its own name.
        foreach (var f in new[] { "Matt", "Cat", "Bateria", "Monitor", "Estanteria", "Maceta", "MaquinaAnalisis", "MaquinaCentral" })
            Make.Btn(f, files, () => ev.ObjectInformation(f)).gameObject.SetActive(false);
        player.PanelScanner = Make.Obj("PanelScanner", clarisse, false);
        player._CursorScannerScript = Make.Obj("CursorScanner", clarisse, false);
        ev.CanvasClarisseInformation = Make.Obj("CanvasClarisseInformation", active: false);
        Make.Add<AudioSource>(Make.Add<NotificationClarisseAudio>("Notification").gameObject);
        // Kept for the device panel's buttons below.
        var buttonSounds = Make.Add<BasicButtonSounds>("ButtonSounds");
        Make.Add<AudioSource>(buttonSounds.gameObject);

        // The subtitle panels: panel (animator) / frame / text (animator), and the panel's arrow as its child 1
        ev._Dialogue = Subtitle("DialoguePanel", "Dialogue");
        ev._MrCatDialoguePanel = Subtitle("CatPanel", "CatText");
        ev._SystemSecurityDialogue = Subtitle("SystemPanel", "SystemText");
        var subtitles = Make.Add<SubtitleManager>("Subtitles");
        Make.Add<Animator>(Make.Txt("Subtitle", subtitles.transform).gameObject);

        // The PC on the monitor: inbox, the open mail (with Jack's answers), the news
        var pc = Make.Add<SO_Manager>("PC");
        // Clicking the monitor opens the PC through a Button added to the monitor object.
        Make.Add<Button>(ev.Anim_Monitor.gameObject).onClick.AddListener(pc.OpenPc);
        Make.Add<MonitorAnimScript>(ev.Anim_Monitor.gameObject).UnReadText = ev.MailsCount.GetComponent<Text>();
        pc.PcPanel = Make.Obj("PcPanel", pc.transform, false);
        var panel = pc.PcPanel.transform;
        // inbox and ev.MailInbox name the same component.
        var inbox = ev.MailInbox = Make.Add<MailInboxScript>("Inbox", panel);
        // One hidden entry per sender, each with a Subject text; as above, rem is captured per
        // pass.
        foreach (var rem in new[] { "Alice", "Jack" })
        {
            var entry = Make.Btn(rem, inbox.transform, () => inbox.OpenMail(rem));
            Make.Txt("Subject", entry.transform);
            entry.gameObject.SetActive(false);
        }
        inbox.MailPanel = Make.Obj("Mail", panel, false);
        inbox.Subject = Make.Txt("Subject", inbox.MailPanel.transform);
        inbox.Body = Make.Txt("Body", inbox.MailPanel.transform);
        // The answer buttons start hidden as a group, each with a Text child.
        inbox.Answers = Make.Obj("Answers", inbox.MailPanel.transform, false);
        Make.Txt("Text", Make.Btn("Polite", inbox.Answers.transform, inbox.AnswerPolite).transform);
        Make.Txt("Text", Make.Btn("InPolite", inbox.Answers.transform, inbox.AnswerInPolite).transform);
        Make.Txt("Text", Make.Btn("NotReply", inbox.Answers.transform, inbox.NotReply).transform);
        Make.Btn("NewsButton", panel, pc.ReadNews);
        pc.NewsPanel = Make.Obj("News", panel, false);
        pc.NewsTitle = Make.Txt("Title", pc.NewsPanel.transform);
        pc.NewsBody = Make.Txt("Body", pc.NewsPanel.transform);
        Make.Btn("Close", panel, pc.ClosePc);

        // The main device's panel and canvases
        ev.MainDevicePanel = Make.Obj("MainDevicePanel", active: false);
        ev.CanvasBrazo = AssembleScene.Canvas(ev.MainDevicePanel);
        var laser = LaserScene.Canvas();
        ev.CanvasLaser = laser.gameObject;
        // OndaScene.Canvas fills both generator canvas fields through out parameters and returns
        // the wave, which the device trigger keeps.
        trigger.Onda = OndaScene.Canvas(out ev.CanvasGenerator, out ev.CanvasGenerator2);
        // The button names Brazo and Laser are the ones OpenDevice looks up under MainDevicePanel.
        Make.Btn("Brazo", ev.MainDevicePanel.transform, () =>
        {
            buttonSounds.PlayOpenWindow();
            ev.CanvasBrazo.SetActive(true);
            ev.MainDevicePanel.SetActive(false);
        });
        Make.Btn("Laser", ev.MainDevicePanel.transform, () =>
        {
            // Like Brazo, but Launch runs after the laser canvas is shown.
            buttonSounds.PlayOpenWindow();
            ev.CanvasLaser.SetActive(true);
            laser.Launch();
            ev.MainDevicePanel.SetActive(false);
        });
    }

    // Opens a device canvas as the player does: a click on the main device, then its panel's button; with no
    // button, the click opens the generator canvases and launches the wave.
    public static void OpenDevice(string button)
    {
        // The open flag is cleared so the coming click is handled as a new opening.
        ScannerMainDeviceTrigger.MainDeviceOpen = false;
        // Exactly one permission flag is on for the click frame: CanMainDevice with a button name,
        // CanGenerator with null.
        PlayerScript.CanMainDevice = button != null;
        PlayerScript.CanGenerator = button == null;
        // Screen and world coordinates match in this room, so (0, 6) falls on MaquinaCentral's 3
        // by 2 collider.
        Input.mousePosition = new Vector3(0, 6, 0);
        Input.SetMouseButtonDown(0);
        // One frame lets the scripts see the press.
        Host.Frame();
        // Both flags go off again right after that frame.
        PlayerScript.CanMainDevice = PlayerScript.CanGenerator = false;
        // The panel button is then invoked directly by path, e.g. Brazo gives
        // MainDevicePanel/Brazo, and a second frame lets the opened canvas run.
        if (button != null) Host.Find("MainDevicePanel/" + button).GetComponent<Button>().onClick.Invoke();
        Host.Frame();
    }

    // A scene object of the room: its animator, its sound script with its source, a box collider.
    static Animator Thing<TSound>(string name, float x, float y, float w, float h) where TSound : AnimSoundScript
    {
        var g = Make.Obj(name, rect: false);
        g.transform.localPosition = new Vector3(x, y, 0);
        // The collider is w by h around the object's position; Matt's is 2 by 4 at (0, 0).
        Make.Add<BoxCollider2D>(g).size = new Vector2(w, h);
        Make.Add<AudioSource>(g);
        Make.Add<TSound>(g);
        // The Animator is returned because callers keep it; its object also holds the AudioSource
        // and sound script.
        return Make.Add<Animator>(g);
    }

    static Text Subtitle(string panel, string text)
    {
        // Layout: the panel with an Animator, Marco as child 0 holding the Text with its own
        // Animator, and Flechita as child 1 with an Animator.
        var p = Make.Obj(panel);
        Make.Add<Animator>(p);
        var t = Make.Txt(text, Make.Obj("Marco", p.transform).transform);
        Make.Add<Animator>(t.gameObject);
        Make.Add<Animator>(Make.Obj("Flechita", p.transform));
        return t;
    }
}
