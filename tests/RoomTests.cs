// The room "Despertar": intro, language, texts, Matt's dialogue, the scanner, object information, the cat.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Play.Load or Play.Room, so the statics, recorded lines and exceptions
/// begin empty. Most texts are checked against the TextManager's own lookups, so only the Spanish
/// tests pin exact wording.
/// </summary>
public class RoomTests
{

    [Fact]
    public void IntroShowsHelpAndTheLanguages()
    {
        Play.Load("Despertar");
        Assert.True(Play.Active("Intro/Press"));
        // The first Tab shows the help and the languages and hides the press prompt; a second Tab
        // hides the help again.
        Play.Run("key Tab");
        Assert.True(Play.Active("Intro/Help"));
        Assert.True(Play.Active("Intro/Idioma"));
        Assert.False(Play.Active("Intro/Press"));
        Play.Run("key Tab");
        Assert.False(Play.Active("Intro/Help"));
    }

    [Fact]
    public void ChosenLanguageStartsTheStory()
    {
        Play.Room("Spanish");
        const string boot = "INICIANDO SISTEMA... CLARISSE v0.9 EN LÍNEA.";
        Assert.Equal(boot, Play.Text("Interfaz/IA/Panel/Text"));
        // The boot line is typed out one character at a time, and each change prints a Text line,
        // so the number of those lines equals the line's length.
        Assert.Equal(boot.Length, Host.Lines.Count(l => l.StartsWith("Text Interfaz/IA/Panel/Text: ")));
        Assert.Contains(Host.Lines, l => l.StartsWith("Audio Interfaz/IA: ComandoWord"));
        Assert.False(Play.Active("Intro"));
        Assert.Equal("Panel_Out", Host.Find("Interfaz/IA").GetComponent<Animator>().CurrentState);
        Assert.True(SoundManager._AmbientMusic.isPlaying);
        // Matt's dialogue waits for his AnimationEnd event; half a second after it, his first line
        // shows.
        Play.Run("call Matt AnimationEnd", "wait 0.5");
        Assert.Equal("¿Hola? ¿Me oyes? Bien.", Play.Text(Play.Dialogue));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EachClickShowsTheNextLineAndAnimationsHoldTheStory()
    {
        Play.Room();
        var matt = Host.Find("Matt").GetComponent<Animator>();
        Play.Run("wait 1", "mouse 50 50");
        // Even a second in, with the pointer placed, the dialogue stays empty until the
        // animation's end is signalled.
        Assert.Equal("", Play.Text(Play.Dialogue));
        Play.Run("call Matt AnimationEnd", "wait 0.5");
        Assert.Equal(Play.Doctor(1), Play.Text(Play.Dialogue));
        Assert.Equal("Sentado_Hablar", matt.CurrentState);
        // Until clicks every half second off the room's objects. Here it reads on to Doctor 2,
        // then to the point where Matt stands up.
        Play.Until(() => Play.Text(Play.Dialogue) == Play.Doctor(2));
        Play.Until(() => matt.CurrentState == "Sentado_Levantarse");
        Play.Run("click", "wait 2", "click", "wait 2");
        Assert.Equal("", Play.Text(Play.Dialogue));
        Play.Run("call Matt AnimationEnd", "wait 0.5");
        Assert.Equal(Play.Doctor(4), Play.Text(Play.Dialogue));
        Assert.Equal("DePie_Hablar", matt.CurrentState);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ScanningMattShowsHisLinesThenTheScannerCloses()
    {
        var ev = Play.Room();
        // Before the ScannMatt event, switching the scanner mode leaves it off.
        Play.Run("call Player SwitchScannerMode");
        Assert.False(PlayerScript.ScannerMode);
        // NextEvent jumps the story to a named event, and 0.1 s later the scanner button is up.
        ev.NextEvent("ScannMatt");
        Play.Run("wait 0.1");
        Assert.True(Play.Active(Play.ScannerButton));
        Play.Run("press " + Play.ScannerButton, "mouse 0 0", "click");
        // Scanner mode shows its panel, hides the cursor and turns on the main camera's edge
        // filter.
        Assert.True(PlayerScript.ScannerMode && Play.Active("Interfaz/ClarisseUI/PanelScanner") && !Cursor.visible);
        Assert.True(Camera.main.GetComponent<EdgeFilterScript>().enabled);
        // Matt's four scanner lines show in order, one per click.
        for (int line = 0; line <= 3; line++)
        {
            Assert.Equal(Manager._TextManager.GetTextScannerDescription("Matt", "Line_" + line), Play.Text(Play.ScannerText));
            Play.Run("click", "wait 0.3");
        }
        // Three seconds after the last line, scanner mode has ended, and the dialogue can be read
        // on to Doctor 31.
        Play.Run("wait 3");
        Assert.False(PlayerScript.ScannerMode);
        Play.Until(() => Play.Text(Play.Dialogue) == Play.Doctor(31));
        Assert.Empty(Host.Exceptions);
    }

    // The scanner is in Clarisse's hands from Matt's scan on; objects may be scanned from the devices' part on.
    static EventManager Devices()
    {
        var ev = Play.Room();
        ev.NextEvent("ScannMatt");
        // Object scanning is switched on directly here rather than by playing the story on to the
        // devices' part.
        ScannerObjectTrigger.CanScannObjects = true;
        return ev;
    }

    [Fact]
    public void FirstScanShowsTheObjectAndFilesItThenSecondScan()
    {
        var ev = Devices();
        // The cat is at (-4, -2). The first scan shows its description and adds it to the scanned
        // files list.
        Play.Run("press " + Play.ScannerButton, "mouse -4 -2", "click");
        Assert.Equal(Manager._TextManager.GetTextScannerDescription("Cat"), Play.Text(Play.ScannerText));
        Assert.True(Play.Active("Interfaz/ClarisseUI/ScannedFiles/List/Cat"));
        // After another press and a click to dismiss the description, scanning the cat again shows
        // Second_Scan instead.
        Play.Run("press " + Play.ScannerButton);
        Assert.True(PlayerScript.ScannerMode);
        Play.Run("click", "wait 0.3", "click");
        Assert.Equal(Manager._TextManager.GetTextScannerDescription("Second_Scan"), Play.Text(Play.ScannerText));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void InformationOpensForScannedObjectsOnly()
    {
        var ev = Devices();
        // Information on an object not yet scanned shows No_Scan.
        ev.ObjectInformation("Bateria");
        Assert.Equal(Manager._TextManager.GetTextDialogues("Tutorial", "System", "No_Scan"), Play.Text(Play.ScannerText));
        Play.Run("click", "wait 0.5");
        // The canvas is hidden first, so the assert below proves that ObjectInformation opened it.
        Host.Find("CanvasClarisseInformation").SetActive(false);
        // With InfoBateria set, the same call shows Si_Scan.
        EventManager.InfoBateria = true;
        ev.ObjectInformation("Bateria");
        Assert.Equal(Manager._TextManager.GetTextDialogues("Tutorial", "System", "Si_Scan"), Play.Text(Play.ScannerText));
        Assert.True(Play.Active("CanvasClarisseInformation"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ClickingTheCatMakesItMeow()
    {
        Devices();
        // Clicking the cat outside scanner mode shows Meow and plays Gato_Miau.
        Play.Run("mouse -4 -2", "click");
        Assert.Equal("Meow", Play.Text("CatPanel/Marco/CatText"));
        Assert.Equal("Gato_Miau", Host.Find("Cat").GetComponent<Animator>().CurrentState);
    }

    [Fact]
    public void TextsComeInTheChosenLanguage()
    {
        Play.Room("Spanish");
        var t = Manager._TextManager;
        // One lookup of each kind is checked in Spanish: dialogues, documents with and without a
        // sub-key, mails, scanner descriptions with and without a line, scanner documents and the
        // interface.
        Assert.Equal("¿Hola? ¿Me oyes? Bien.", t.GetTextDialogues("Tutorial", "Doctor", "Doctor.Ini_1"));
        Assert.Equal("Sin datos: escanea primero el objeto.", t.GetTextDialogues("Tutorial", "System", "No_Scan"));
        Assert.Equal("Tech Daily: la carrera de la IA", t.GetTextDocuments("News", "Document_1", "Title"));
        Assert.Equal("Leer", t.GetTextDocuments("News", "Document_1", "Buttons", "Read"));
        Assert.Equal("Cuídate", t.GetTextMails("Mail_1", "Alice", "Subject"));
        Assert.Equal("Mr Cat: felino. Dormilón.", t.GetTextScannerDescription("Cat"));
        Assert.Equal("Tiene tres sistemas.", t.GetTextScannerDescription("MaquinaCentral", "Line_1"));
        Assert.Equal("Mr Cat, el gato de Matt.", t.GetTextScannerDescriptionDocument("Cat"));
        Assert.Equal("INICIANDO SISTEMA... CLARISSE v0.9 EN LÍNEA.", t.GetTextInterface("IA_Intro"));
        // SwitchLanguague changes the lookups that follow at once.
        t.SwitchLanguague("English");
        Assert.Equal("Mr Cat: feline. Sleepy.", t.GetTextScannerDescription("Cat"));
    }
}
