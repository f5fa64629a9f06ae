// The room's sounds: sources to statics, animation events' clips, one mega glitch, subtitles.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A played clip shows as a Host.Lines entry "Audio &lt;object path&gt;: &lt;clip name&gt;", which
/// is what these tests match.
/// </summary>
public class SoundTests
{
    [Fact]
    public void SceneSourcesAndClipsReachTheirStatics()
    {
        Play.Load("Despertar");
        var statics = new[] { SoundManager._AmbientMusic, SoundManager._IntroMusicCanal1, SoundManager._IntroMusicCanal2,
            OndaSin._Canal, OndaSin._Canal2, OndaSin._Canal3, AssembleManager.MyAudio, AnimDevicesSoundScript.Canal };
        var names = "AmbientMusic IntroMusicCanal1 IntroMusicCanal2 OndaCanal1 OndaCanal2 OndaCanal3 AssembleCanal DevicesCanal";
        // The AudioSources under Audio must be the very ones the scripts hold in statics, in the
        // order of the names.
        Assert.Equal(names.Split(' ').Select(n => Host.Find("Audio/" + n).GetComponent<AudioSource>()), statics);
        var clips = new[] { OndaSin._SoundGirarBoton, PowerReceptor._SoundAciertoLaser, ReceptorLaser.FiguraMover,
            AssembleManager._SoundFallo, CatAudioAnim._SoundScannerIdle, MattAudioAnim._SoundSillaGirar, LucesAnimSound.Luces,
            LaserFondoSound._LaserFondoSound, SoundManager._soundComandoWords[2] };
        // c?.name turns a missing clip into an empty entry, so the comparison fails and names the
        // gap instead of throwing.
        Assert.Equal("GirarBoton AciertoLaser FiguraMover Fallo ScannerIdle SillaGirar Luces LaserFondo ComandoWord3",
            string.Join(" ", clips.Select(c => c?.name)));
        Assert.Empty(Host.Exceptions);
    }

    // object, method, its source's line (a prefix for the sparks: one of their clips).
    static readonly (string path, string method, string line)[] Events =
    {
        ("Brazo", "Brazo", "Audio/DevicesCanal: Brazo"), ("Soldador", "Laser", "Audio/DevicesCanal: Laser"),
        ("MaquinaDerecha", "RightDevice", "Audio/DevicesCanal: DispositivoDerecho"),
        ("MaquinaCentral", "CloseMainDevice", "Audio/DevicesCanal: MaquinaCentralCerrando"),
        ("Bateria", "Scan", "Bateria: ScannerBarrido"), ("Monitor", "ScanBucle", "Monitor: ScannerIdle"),
        ("Matt", "CerrarCaja", "Matt: TrabajandoCerrarCaja"), ("Matt", "ReparandoChispazo2", "Matt: Chispazo2_"),
        ("Luces", "PlayLucesRojasSound", "Luces: LucesRojas"), ("ButtonSounds", "PlayBackWindow", "ButtonSounds: VolverAtras"),
        ("Notification", "PlayNotify", "Notification: Notificacion"),
        ("Interfaz/IA", "ActivateMegaGlitchDespertar", "MegaGlitch: GlitchDespertar"),
        ("Intro", "StartCarga", "Audio/IntroMusicCanal2: Carga"), ("Player", "SwitchScannerMode", "Player: ScannerSwap"),
    };

    [Fact]
    public void AnimationEventsPlayTheirClips()
    {
        Play.Load("Despertar");
        // CanScann is set so the Player's SwitchScannerMode row may act.
        PlayerScript.CanScann = true;
        var wrong = Events.Where(e =>
        {
            // n marks where this call's lines begin, so only its sounds count. Matching a prefix
            // lets the sparks row pass with any of its clips.
            int n = Host.Lines.Count;
            Commands.Run($"call {e.path} {e.method}");
            return !Host.Lines.Skip(n).Any(l => l.StartsWith("Audio " + e.line));
        }).Select(e => e.method).ToList();
        Assert.Empty(wrong);
        var glitch = Camera.main.GetComponent<CameraFilterPack_FX_Glitch1>();
        Commands.Run("call Interfaz/IA ActivateGlitch");
        // The filter's state is read between the two calls: on after ActivateGlitch, off after
        // DesactivateGlitch.
        bool on = glitch.enabled;
        Commands.Run("call Interfaz/IA DesactivateGlitch");
        Assert.True(on && !glitch.enabled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void MegaGlitchSoundIsOne()
    {
        Play.Load("Despertar");
        var first = Host.Find("MegaGlitch").GetComponent<MegaGlitchSound>();
        var second = new GameObject("MegaGlitch2").AddComponent<MegaGlitchSound>();
        Commands.Run("wait 0.02");
        // The second instance is destroyed within a frame. Unity's == treats a destroyed object as
        // equal to null, which a plain Assert.Null on the reference would not see.
        Assert.True(second == null);
        Assert.Same(first, MegaGlitchSound.GetMegaGlitchSound());
        // The single instance launches any clip passed to it, here GlitchDespertar2, under its own
        // object's path.
        MegaGlitchSound.GetMegaGlitchSound().Launch(MegaGlitchSound.GlitchDespertar2);
        Assert.Equal("Audio MegaGlitch: GlitchDespertar2", Host.Lines.Last());
    }

    [Fact]
    public void SubtitleShowsForItsSecondsThenFades()
    {
        Play.Load("Despertar");
        // Times add up: at 0.98 s the subtitle is on, at 1.00 s it is fading, at 2.48 s its
        // animator is still enabled, and at 2.50 s the animator is off.
        Host.Find("Subtitles").GetComponent<SubtitleManager>().ShowText("Hola", 1);
        var anim = Host.Find("Subtitles/Subtitle").GetComponent<Animator>();
        Assert.Equal("Hola", anim.GetComponent<UnityEngine.UI.Text>().text);
        // Select is lazy, so the waits run only when ToArray runs, in order, each reading the
        // state and enabled together as one string such as SubtitleOnTrue.
        var seen = new[] { "0.98", "0.02", "1.48", "0.02" }.Select(t => { Commands.Run($"wait {t}"); return anim.CurrentState + anim.enabled; });
        Assert.Equal(new[] { "SubtitleOnTrue", "SubtitleOffTrue", "SubtitleOffTrue", "SubtitleOffFalse" }, seen.ToArray());
        Assert.Empty(Host.Exceptions);
    }
}
