// The laser puzzle through the example's Laser scene (the room with CanvasLaser open; the level is drawn at the
// top of example/Scenes/LaserScene.cs): the win, the reflection rules, the prism, a lost beam.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The points in these tests are the bases' positions: Base1 (206, 54), Base2 (206, 50), Base3
/// (204, 50), Base4 (202, 52), Base5 (202, 46) and Base6 (202, 44).
/// </summary>
public class LaserTests
{
    const string C = "CanvasLaser/";
    /// <summary>
    /// This is the prefix for calling the drag handlers on the crystal still in PanelFiguras; each
    /// call appends the handler's name.
    /// </summary>
    const string Cristal = "call " + C + "PanelFiguras/Cristal ";

    /// <summary>
    /// The pointer moves first, then button 1 is clicked. On a base this turns its mirror to
    /// another Look, and four clicks pass through all four.
    /// </summary>
    static void RightClick(float x, float y) => Play.Run($"mouse {x} {y}", "click 1");
    static float Power => Host.Find(C + "Receptor").GetComponent<PowerReceptor>().Power;
    static ReceptorLaser Mirror(string b) => Host.Find(C + "Bases/" + b).GetComponentInChildren<ReceptorLaser>();
    /// <summary>
    /// The drag runs in the same order as a player's: begin, pointer move, drag, end.
    /// </summary>
    static void DropCristal(float x, float y) => Play.Run(Cristal + "OnBeginDrag", $"mouse {x} {y}", Cristal + "OnDrag", Cristal + "OnEndDrag");

    [Fact]
    public void SolvingTheLevelWins()
    {
        Play.Load("Laser");
        EventManager._CheckLaserDevice = true;
        // The first segment of Laser1 is still off at 0.46 s and on by 0.52 s, so the beam appears
        // between those times.
        Play.Run("wait 0.46");
        Assert.False(Host.Find(C + "Laser1/Lasers/0").activeSelf);
        Play.Run("wait 0.06");
        Assert.True(Host.Find(C + "Laser1/Lasers/0").activeSelf);
        RightClick(206, 54);
        RightClick(202, 52);
        DropCristal(206, 54);   // Base1 holds a mirror: the crystal goes back
        Assert.Equal(new Vector3(209, 56, 0), Host.Find(C + "PanelFiguras/Cristal").transform.position);
        DropCristal(202, 44);
        // Rotate turns the placed crystal. After 1.5 s the receptor is at 100, which marks the win
        // and clears the laser check flag.
        Play.Run("press " + C + "Rotate", "wait 1.5");
        Assert.Equal(100, Power);
        Assert.Equal("100%", Host.Find(C + "PowerBar/PowerText").GetComponent<Text>().text);
        Assert.True(LaserManager.win);
        Assert.False(EventManager._CheckLaserDevice);

        // Once the level is won, input no longer moves anything. A right click on Base1, Rotate,
        // and a drag of the placed crystal to (206, 44) leave both Looks at 3 and the crystal at
        // (202, 44).
        var cristal = Mirror("Base6");
        RightClick(206, 54);
        var drag = "call " + C + "Bases/Base6/Cristal ";
        Play.Run("press " + C + "Rotate", drag + "OnBeginDrag", "mouse 206 44", drag + "OnDrag", drag + "OnEndDrag");
        Assert.Equal(3, Mirror("Base1").Look);
        Assert.Equal(3, cristal.Look);
        Assert.Equal(new Vector3(202, 44, 0), cristal.transform.position);
        // Close hides the laser canvas and clears MainDeviceOpen.
        Play.Run("press " + C + "Close");
        Assert.False(Host.Find("CanvasLaser").activeSelf);
        Assert.False(ScannerMainDeviceTrigger.MainDeviceOpen);
        Assert.Empty(Host.Exceptions);
    }

    // A mirror's out direction for an incoming one, at Look 0..3, when Vertical and when not.
    static readonly (string b, string beam, int seg, float x, float y, string rule)[] Rules =
    {
        ("Base1", "Laser1", 1, 206, 54, "right: up down up down | down up down up"),
        ("Base2", "Laser1", 2, 206, 50, "down: left right left right | right left right left"),
        ("Base3", "Laser1", 3, 204, 50, "left: down up down up | up down up down"),
        ("Base5", "Laser2", 2, 202, 46, "up: right left right left | left right left right"),
    };

    /// <summary>
    /// This reads a segment's direction from its z angle in quarter turns: 0, 90, 180 and 270 map
    /// to right, up, left and down. For example, 270 / 90 = 3 gives down, and % 4 folds 360 back to
    /// right.
    /// </summary>
    static string Dir(string beam, int seg) => new[] { "right", "up", "left", "down" }
        [(int)System.Math.Round(Host.Find($"{C}{beam}/Lasers/{seg}").transform.eulerAngles.z / 90) % 4];

    [Fact]
    public void MirrorsReflectByTheirRules()
    {
        Play.Load("Laser");
        Play.Run("wait 0.6");
        RightClick(206, 54);   // Base1 sends Laser1 down to Base2, Base3
        DropCristal(202, 44);
        Play.Run("press " + C + "Rotate");   // the crystal sends Laser2 up to Base5; Base4 stays wrong: no win
        // The lines are cleared so the audio assert below only sees what this click played.
        Host.Lines.Clear();
        var m = Mirror("Base5");
        RightClick(202, 46);
        Assert.Equal(3, m.Look);
        Assert.Equal(90, m.transform.eulerAngles.z, 3);
        Assert.Contains("Audio CanvasLaser/Bases/Base5/Espejo: FiguraRotacion3", Host.Lines);
        m.Look = 0;
        Play.Run("call " + C + "Bases/Base5/Espejo Start");   // a mirror that starts at Look 0 starts upright and turns
        RightClick(202, 46);
        Assert.Equal(270, m.transform.eulerAngles.z, 3);
        // For each row, Cycle sets Vertical, clicks four times and stores each direction under the
        // Look it lands on. The string therefore lists Looks 0 to 3 in order, whatever Look the
        // mirror started at.
        foreach (var r in Rules)
        {
            var mirror = Mirror(r.b);
            bool was = mirror.Vertical;
            string Cycle(bool v)
            {
                mirror.Vertical = v;
                var d = new string[4];
                for (int k = 0; k < 4; k++) { RightClick(r.x, r.y); d[mirror.Look] = Dir(r.beam, r.seg); }
                return string.Join(" ", d);
            }
            // The text before the colon is copied from the expected rule, so only the two cycles
            // are compared.
            Assert.Equal(r.rule, $"{r.rule.Split(':')[0]}: {Cycle(true)} | {Cycle(false)}");
            // Four clicks have already brought Look back to where it was. Restoring Vertical as
            // well means the next row's beam takes the same path to its mirror.
            mirror.Vertical = was;
        }
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PrismPassesHalfItsPowerOnItsSecondBeam()
    {
        Play.Load("Laser");
        Play.Run("wait 0.6");
        RightClick(202, 52);   // Base4 sends Laser3 down onto the prism
        Play.Run("wait 0.1");
        var prism = Host.Find(C + "Prisma").transform.position;
        // Segments 2 and 6 of Laser3 both start at the prism: it splits the beam in two.
        Assert.Equal(prism, Host.Find(C + "Laser3/Lasers/2").transform.position);
        Assert.Equal(prism, Host.Find(C + "Laser3/Lasers/6").transform.position);
        Assert.Equal(20, Power);   // 40 / 2, through the second beam (1, -1) only
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ABeamStraightOntoTheReceptorGivesItsOwnPower()
    {
        Play.Load("Laser");
        Host.Find(C + "Receptor").transform.position = new Vector3(203, 54, 0);   // on Laser1's way, before Base1
        Play.Run("wait 0.7");
        Assert.Equal(30, Power);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ALostBeamTakesItsPowerAway()
    {
        Play.Load("Laser");
        Play.Run("wait 0.6");
        Host.Lines.Clear();
        // Turning Base1 sends Laser1 into the receptor for 30 power, with both the hit sound and
        // the rising sound.
        RightClick(206, 54);
        Play.Run("wait 0.2");
        Assert.Equal(30, Power);
        Assert.Contains("Audio CanvasLaser/Receptor: AciertoLaser", Host.Lines);
        Assert.Contains("Audio CanvasLaser/Receptor/Incremento: IncrementandoLaser", Host.Lines);
        // When Base1 is turned away again, power still reads 30 at 0.1 s and is 0 by 0.24 s, so
        // the loss comes after a delay.
        RightClick(206, 54);
        Play.Run("wait 0.1");
        Assert.Equal(30, Power);
        Play.Run("wait 0.14");
        Assert.Equal(0, Power);
        // Back returns to the main device panel and hides the laser canvas.
        Play.Run("press " + C + "Back");
        Assert.True(Host.Find("MainDevicePanel").activeSelf);
        Assert.False(Host.Find("CanvasLaser").activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
