/*
 * Loads the scene's sounds from Resources in Awake and hands the clips out through static fields
 * of the scripts that play them, registering itself as the shared _SoundManager. Scene objects
 * then call TakeSceneAudioSources with their name to hand in their AudioSource, which is stored in
 * a static field and, for the music channels, given its clip. Apagon and FinalMusic play clips
 * kept in private fields, so they, like TakeSceneAudioSources, depend on Awake having run.
 */
using UnityEngine;

public class SoundManager : Manager {

    public static int _nComandoWords;
    public static AudioClip[] _soundComandoWords;
    public static AudioSource _AmbientMusic;
    public static AudioSource _IntroMusicCanal1;
    public static AudioSource _IntroMusicCanal2;

    /// <summary>
    /// Clips loaded in Awake and used only inside this class, by TakeSceneAudioSources, Start,
    /// Apagon and FinalMusic.
    /// </summary>
    private AudioClip _SoundAmbientMusic, _SoundIntroMusic, _SoundCarga, _SoundFinalMusic, _SoundApagon, _SoundScannerSwap;

    void Awake()
    {
        _SoundManager = this;

        // Each Load reads the path Sounds/ plus the name, so Load("ComandoWord1") reads
        // Sounds/ComandoWord1; a missing asset gives a null clip rather than an error.
        _soundComandoWords = new AudioClip[] { Load("ComandoWord1"), Load("ComandoWord2"), Load("ComandoWord3") };
        _nComandoWords = _soundComandoWords.Length;
        _SoundAmbientMusic = Load("AmbientMusic");
        _SoundIntroMusic = Load("IntroMusic");
        _SoundCarga = Load("Carga");
        _SoundFinalMusic = Load("FinalMusic");
        _SoundApagon = Load("Apagon");
        _SoundScannerSwap = Load("ScannerSwap");

        OndaSin._SoundGirarBoton = Load("GirarBoton");
        OndaSin._SoundPitidito = Load("Pitidito");
        OndaSin._SoundOndaAcertada = Load("OndaAcertada");
        OndaSin._SoundBarraCarga = Load("BarraCarga");
        PowerReceptor._SoundAciertoLaser = Load("AciertoLaser");
        PowerReceptor._SoundSonidoIncrementandoLaser = Load("IncrementandoLaser");
        ReceptorLaser.FiguraRotacion = new AudioClip[] { Load("FiguraRotacion0"), Load("FiguraRotacion1"), Load("FiguraRotacion2"), Load("FiguraRotacion3") };
        ReceptorLaser.FiguraMover = Load("FiguraMover");
        AssembleManager._SoundAcierto = Load("Acierto");
        AssembleManager._SoundFallo = Load("Fallo");
        AssembleManager._SoundBarridoHolograma = Load("BarridoHolograma");

        AnimDevicesSoundScript._SoundBrazo = Load("Brazo");
        AnimDevicesSoundScript._SoundLaser = Load("Laser");
        AnimDevicesSoundScript._SoundDispositivoIzquierdo = Load("DispositivoIzquierdo");
        AnimDevicesSoundScript._SoundDispositivoDerecho = Load("DispositivoDerecho");
        AnimDevicesSoundScript._SoundMaquinaCentralAbriendo = Load("MaquinaCentralAbriendo");
        AnimDevicesSoundScript._SoundMaquinaCentralCerrando = Load("MaquinaCentralCerrando");

        // The scanner sweep and idle clips are loaded once, and the same two clips are shared by
        // all eight scanned-object sound classes below.
        AudioClip barrido = Load("ScannerBarrido");
        AudioClip idle = Load("ScannerIdle");
        BateriaAudioAnim._SoundScannerBarrido = CatAudioAnim._SoundScannerBarrido = DiariosAnimSound._SoundScannerBarrido = barrido;
        MacetaAudioAnim._SoundScannerBarrido = MaquinaAnalisisAudioAnim._SoundScannerBarrido = barrido;
        MaquinaCentralAudioAnim._SoundScannerBarrido = MonitorAudioAnim._SoundScannerBarrido = MattAudioAnim._SoundScannerBarrido = barrido;
        BateriaAudioAnim._SoundScannerIdle = CatAudioAnim._SoundScannerIdle = DiariosAnimSound._SoundScannerIdle = idle;
        MacetaAudioAnim._SoundScannerIdle = MaquinaAnalisisAudioAnim._SoundScannerIdle = idle;
        MaquinaCentralAudioAnim._SoundScannerIdle = MonitorAudioAnim._SoundScannerIdle = MattAudioAnim._SoundScannerIdle = idle;

        MattAudioAnim._SoundSillaGirar = Load("SillaGirar");
        MattAudioAnim._SoundSillaDesaparece = Load("SillaDesaparece");
        MattAudioAnim._SoundEscaneoCara_AbrirPuerta = Load("EscaneoCara_AbrirPuerta");
        MattAudioAnim._SoundTrabajandoAbrirCaja = Load("TrabajandoAbrirCaja");
        MattAudioAnim._SoundTrabajandoCerrarCaja = Load("TrabajandoCerrarCaja");
        MattAudioAnim._SoundReparandoMaquina = Load("ReparandoMaquina");
        MattAudioAnim._SoundReparandoChispazo1 = new AudioClip[] { Load("Chispazo1_0"), Load("Chispazo1_1") };
        MattAudioAnim._SoundReparandoChispazo2 = new AudioClip[] { Load("Chispazo2_0"), Load("Chispazo2_1") };
        LucesAnimSound.Luces = Load("Luces");
        LucesAnimSound.LucesRojas = Load("LucesRojas");

        BasicButtonSounds._SoundEntrarVentana = Load("EntrarVentana");
        BasicButtonSounds._SoundCerrarVentana = Load("CerrarVentana");
        BasicButtonSounds._SoundVolverAtras = Load("VolverAtras");
        NotificationClarisseAudio._SoundNotificacion = Load("Notificacion");
        ScannedFilesAnimSound._SoundAnimacionScannedFile = Load("AnimacionScannedFile");
        MegaGlitchSound.GlitchDespertar = Load("GlitchDespertar");
        MegaGlitchSound.GlitchDespertar2 = Load("GlitchDespertar2");
        LaserFondoSound._LaserFondoSound = Load("LaserFondo");
        // Copies the clip already stored in MegaGlitchSound.GlitchDespertar, so it must stay after
        // that assignment or it would copy a null.
        IA_InterfaceText._SoundMegaGlitchDespertar = MegaGlitchSound.GlitchDespertar;
    }

    /// <summary>
    /// Runs after every Awake of the scene's active objects, so the scanner swap clip loaded in
    /// Awake is ready to pass to the player script.
    /// </summary>
    void Start()
    {
        _PlayerScript.SetAudioClips(_SoundScannerSwap);
    }

    static AudioClip Load(string name)
    {
        return Resources.Load<AudioClip>("Sounds/" + name);
    }

    /// <summary>
    /// Recibe las fuentes de audio de la escena por el nombre de su objeto.
    /// </summary>
    public void TakeSceneAudioSources(string name, SceneObjectsAudioScript script)
    {
        // The AudioSource comes from the calling script's object; for the three music names the
        // script also gets the matching clip through SetAudioClip.
        AudioSource source = script.GetComponent<AudioSource>();
        switch (name)
        {
            case "AmbientMusic":
                _AmbientMusic = source;
                script.SetAudioClip(_SoundAmbientMusic);
                break;
            case "IntroMusicCanal1":
                _IntroMusicCanal1 = source;
                script.SetAudioClip(_SoundIntroMusic);
                // Only the first intro channel starts playing as soon as it is handed in; the
                // others wait for later calls.
                source.Play();
                break;
            case "IntroMusicCanal2":
                _IntroMusicCanal2 = source;
                script.SetAudioClip(_SoundCarga);
                break;
            // The wave, assemble and devices channels are only stored for their owning classes; no
            // clip is set here.
            case "OndaCanal1":
                OndaSin._Canal = source;
                break;
            case "OndaCanal2":
                OndaSin._Canal2 = source;
                break;
            case "OndaCanal3":
                OndaSin._Canal3 = source;
                break;
            case "AssembleCanal":
                AssembleManager.MyAudio = source;
                break;
            case "DevicesCanal":
                AnimDevicesSoundScript.Canal = source;
                break;
            default:
                break;
        }
    }

    public void Apagon()
    {
        // Plays on this object's own AudioSource, replacing whatever clip it had.
        AudioSource source = GetComponent<AudioSource>();
        source.clip = _SoundApagon;
        source.Play();
    }

    public void FinalMusic()
    {
        // Reuses the second intro channel, which held the Carga clip, so IntroMusicCanal2 must
        // have been handed in first; until then the field is null.
        _IntroMusicCanal2.clip = _SoundFinalMusic;
        _IntroMusicCanal2.Play();
    }
}
