// The rest of the story in the room: the PC and mails, the main device, the devices, the blackout and the
// generator, Jack's mail, the next day, and the calls Clarisse's interface makes.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the room from Play.Room, uses NextEvent to jump ahead, and sets puzzle flags by
/// hand where a puzzle has its own tests. The helpers both drive the story and assert along the
/// way, so a failure may point into a helper.
/// </summary>
public class StoryTests
{
    const string Mails = "Interfaz/ClarisseUI/MailsCount";
    static string State(string path) => Host.Find(path).GetComponent<Animator>().CurrentState;

    // The computer's part up to the PC closed: Alice's mail and the news read.
    static EventManager ReadMailAndNews()
    {
        var ev = Play.Room();
        // Before CheckingComputer, pressing the monitor opens nothing.
        Play.Run("press Monitor");
        Assert.False(Play.Active("PC/PcPanel"));
        ev.NextEvent("CheckingComputer");
        Play.Run("wait 0.1");
        Assert.True(Host.Find("PC/PcPanel/Inbox/Alice").activeSelf);
        // The interface counts Alice's mail as one unread; reading it and the news takes the count
        // to 0.
        Assert.Equal("1", Play.Text(Mails));
        Assert.Equal("Informacion", State("Monitor"));
        Play.Run("press Monitor", "press PC/PcPanel/Inbox/Alice", "press PC/PcPanel/NewsButton", "wait 7");
        Assert.Equal("0", Play.Text(Mails));
        // While the PC is open the ambient music is down to 0.2, and closing the PC brings it back
        // to 1.
        Assert.Equal(0.2f, SoundManager._AmbientMusic.volume);
        Play.Run("press PC/PcPanel/Close");
        Assert.False(Play.Active("PC/PcPanel"));
        Assert.Equal(1f, SoundManager._AmbientMusic.volume);
        return ev;
    }

    [Fact]
    public void ReadingTheMailAndTheNewsThenClosingThePcLetsTheDialogueGoOn()
    {
        ReadMailAndNews();
        Play.Until(() => Play.Text(Play.Dialogue) == Play.Doctor("38"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ScanningTheMainDeviceReadsItsPartsAndOpensItsPanel()
    {
        ReadMailAndNews();
        // Once the button is up, reading on reaches the point where the main device can be
        // scanned.
        ScannerButtonPanel.LaunchButton();
        Play.Until(() => EventManager.ScanMainDevice && PlayerScript.CanScann);
        // The main device is at (0, 6). Scanning it opens its panel and reads its five scanner
        // lines.
        Play.Run("press " + Play.ScannerButton, "mouse 0 6", "click");
        Assert.True(Play.Active("MainDevicePanel"));
        string[] parts = { null, null, "BrazoHighlight", "LaserHighlight", "GeneradorHighlight" };
        for (int line = 0; line < 5; line++)
        {
            Assert.Equal(Manager._TextManager.GetTextScannerDescription("MaquinaCentral", "Line_" + line), Play.Text(Play.ScannerText));
            if (parts[line] != null) Assert.True(Play.Active("MaquinaCentral/" + parts[line]));
            Play.Run("click", "wait 0.3");
            if (parts[line] != null) Assert.False(Play.Active("MaquinaCentral/" + parts[line]));
        }
        Assert.False(PlayerScript.ScannerMode);
        // Reading on until the cat meows; by then the main device panel has closed.
        Play.Until(() => Play.Text("CatPanel/Marco/CatText") == "Meow");
        Assert.False(Play.Active("MainDevicePanel"));
        Assert.Empty(Host.Exceptions);
    }

    // The devices' part: the arm solved, the blackout, the generator's wave solved, Jack's mail in.
    static EventManager ArmThenGenerator(bool laserToo = false)
    {
        var ev = Play.Room();
        ev.NextEvent("CheckDevices");
        // After CheckDevices, 5.1 s, a click on the main device and its arm button open the
        // assembly.
        Play.Run("wait 5.1", "mouse 0 6", "click", "press MainDevicePanel/Brazo");
        Assert.True(EventManager._CheckArmDevice && Play.Active("CanvasBrazo"));
        EventManager._CheckArmDevice = false;   // the assembly solved (AssembleTests)
        if (laserToo) EventManager._CheckLaserDevice = false;   // and the laser at once
        // Fourteen seconds after the arm is marked solved, the left machine and the arm are in
        // Encendido.
        Play.Run("wait 14");
        Assert.Equal("Encendido", State("MaquinaIzquierda"));
        Assert.Equal("Encendido", State("Brazo"));
        // Reading on until the generator can be used passes through the blackout: its sound, the
        // glitch and the camera's RGB filter.
        Play.Until(() => PlayerScript.CanGenerator);
        Assert.Contains("Audio SoundManager: Apagon", Host.Lines);
        Assert.Contains("Audio PanelNegro: Glitch", Host.Lines);
        Assert.True(Camera.main.GetComponent<CameraFilterPack_Color_RGB>().enabled);
        Play.Run("mouse 0 6", "click");
        Assert.True(Play.Active("CanvasGenerator") && Play.Active("CanvasGenerator2"));
        var wave = Host.Find("CanvasGenerator2").GetComponent<OndaSin>();
        // Pulse and amplitude are set directly. Eight seconds later the generator canvas has
        // closed, the filter is off and the monitor is back to Encendido.
        wave.Pulse = 99.75f;
        wave.Amplitude = 1.55f;
        Play.Run("wait 8");
        Assert.False(Play.Active("CanvasGenerator"));
        Assert.False(Camera.main.GetComponent<CameraFilterPack_Color_RGB>().enabled);
        Assert.Equal("Encendido", State("Monitor"));
        // Reading on until Jack's mail is in the inbox; the counter shows it as one unread.
        Play.Until(() => Host.Find("PC/PcPanel/Inbox/Jack").activeSelf);
        Assert.Equal("1", Play.Text(Mails));
        return ev;
    }

    [Fact]
    public void TheGeneratorBringsTheRoomBackAndJacksMailArrives()
    {
        ArmThenGenerator();
        Assert.Contains("Audio Notification: Notificacion", Host.Lines);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void BothDevicesSolvedTogetherBringOneBlackoutBeforeTheDayEnds()
    {
        ArmThenGenerator(laserToo: true);
        // With both devices solved at once, the blackout sound plays only once.
        Assert.Single(Host.Lines, l => l == "Audio SoundManager: Apagon");
        Assert.DoesNotContain($"Text {Play.Dialogue}: {Play.Doctor("64")}", Host.Lines);   // the day's end waits for it
        // This allows up to 400 clicks, since the road to the next day is longer than the default
        // 200.
        Play.Until(() => EventManager._NextDay, 400);
        Assert.Empty(Host.Exceptions);
    }

    // Jack's mail opened and his lines read: his answers wait.
    static void ReadJacksMail()
    {
        Play.Run("press Monitor", "press PC/PcPanel/Inbox/Jack", "wait 0.1");
        // Opening Jack's mail shows Doctor 59 to 61 in the scanner text, one per click; the final
        // wait lets the answers come up.
        foreach (var n in new[] { "59", "60", "61" })
        {
            Assert.Equal(Play.Doctor(n), Play.Text(Play.ScannerText));
            Play.Run("click", "wait 0.3");
        }
        Play.Run("wait 0.5");
    }

    [Theory]
    [InlineData("Polite", "62")]
    [InlineData("InPolite", "63")]
    [InlineData("NotReply", "63_2")]
    public void JacksMailIsAnsweredOrNot(string answer, string line)
    {
        ArmThenGenerator();
        ReadJacksMail();
        // Each answer shows its own line: Polite gives 62, InPolite 63 and NotReply 63_2.
        Play.Run("press PC/PcPanel/Mail/Answers/" + answer, "wait 0.1");
        Assert.Equal(Play.Doctor(line), Play.Text(Play.ScannerText));
        string other = answer == "Polite" ? "InPolite" : "Polite";   // answered once: another answer says nothing
        Play.Run("click", "wait 0.3", "press PC/PcPanel/Inbox/Jack", "press PC/PcPanel/Mail/Answers/" + other, "wait 0.1");
        Assert.Equal(Play.Doctor(line), Play.Text(Play.ScannerText));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AfterBothDevicesTheNextDayEndsOnTheTitle()
    {
        ArmThenGenerator();
        ReadJacksMail();
        // The laser is marked solved too, so the story can run on to the next day.
        EventManager._CheckLaserDevice = false;
        Play.Until(() => EventManager._NextDay, 400);
        // On the next day the lights are in ActivarPanelOscuro.
        Assert.Equal("ActivarPanelOscuro", State("Luces"));
        EventManager.JackBlowNotReply = false;   // Jack left unanswered until the day's end: no more of his lines
        Play.Run("wait 1");
        Assert.NotEqual(Play.Doctor("63_2"), Play.Text(Play.ScannerText));
        // Pointer entry on the scanner panel starts FinalMusic on the second intro channel.
        // Thirty-four seconds on, the cat is in Gato_Final and the title shows.
        Play.Run("call Interfaz/ClarisseUI/ScannerButtonPanel OnPointerEnter", "wait 1");
        Assert.Equal("FinalMusic", SoundManager._IntroMusicCanal2.clip.name);
        Play.Run("wait 34");
        Assert.Equal("Gato_Final", State("Cat"));
        Assert.True(Play.Active("StartGame"));
        Assert.Equal("Titulo", State("StartGame"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void InterfaceCallsShowTheirTextsUntilAClick()
    {
        var ev = Play.Room();
        // The pop-up for "x" shows the System.Error text, and a click hides the scan text panel.
        ev.LaunchSystemPopUp("x");
        Assert.Equal(Manager._TextManager.GetTextDialogues("Tutorial", "System", "System.Error"), Play.Text(Play.ScannerText));
        Assert.True(Host.Find("Interfaz/ClarisseUI/ScannerButtonPanel/ModuloIzquierda/ScanTextPanel").activeSelf);
        Play.Run("mouse 50 50", "click", "wait 0.3");
        Assert.False(Host.Find("Interfaz/ClarisseUI/ScannerButtonPanel/ModuloIzquierda/ScanTextPanel").activeSelf);
        var refusals = new System.Collections.Generic.HashSet<string>();
        // LaunchDisobey is called up to 40 times, with a click between calls, until two different
        // refusals have shown; these must include Doctor 52 and 53.
        for (int i = 0; i < 40 && refusals.Count < 2; i++)
        {
            ev.LaunchDisobey();
            refusals.Add(Play.Text(Play.ScannerText));
            if (refusals.Count < 2) Play.Run("click", "wait 0.3");
        }
        Assert.Contains(Play.Doctor("52"), refusals);
        Assert.Contains(Play.Doctor("53"), refusals);
        // The interface picture is Matt's until switchImageToClarisse swaps it.
        Assert.Equal(ev.CuadroMattDialogue, ev.ClarisseInterfaceImage.sprite);
        ev.switchImageToClarisse();
        Assert.Equal(ev.CuadroClarisseDialogue, ev.ClarisseInterfaceImage.sprite);
        // Interface mode lowers the neon audio to 0.2, and leaving it brings it back to 1.
        ev.InterfaceModeOn();
        Assert.Equal(0.2f, ev._AudioNeon.volume);
        ev.InterfaceModeOff();
        Assert.Equal(1f, ev._AudioNeon.volume);
        Assert.Empty(Host.Exceptions);
    }
}
