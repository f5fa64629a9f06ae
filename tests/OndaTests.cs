// The generator wave through the example's Onda scene: the target charges the supply, leaving it pauses, the knobs.
using UnityEngine;
using Xunit;

public class OndaTests
{
    static OndaSin Load()
    {
        Play.Load("Onda");
        // Set after Play.Load, which clears every static.
        EventManager._CheckGenerator = true;
        return Host.Find("CanvasGenerator2").GetComponent<OndaSin>();
    }

    // Amplitude 3.7 -> 1.6 and pulse 100.025 -> 99.825 with the keys.
    static void ReachTarget()
    {
        Play.Run("axis Vertical -1", "wait 0.4", "axis Vertical 0", "axis Horizontal -1", "wait 0.38", "axis Horizontal 0");
    }

    static float Fill => Host.Find("CanvasGenerator/EnergySupply").GetComponent<UnityEngine.UI.Image>().fillAmount;

    [Fact]
    public void ReachingTheTargetFillsTheSupply()
    {
        var onda = Load();
        ReachTarget();
        Commands.Run("wait 7");
        Assert.Equal(1, Fill);
        Assert.False(EventManager._CheckGenerator);
        Assert.True(OndaSin.win);
        Assert.Contains("Audio Audio/OndaCanal3: OndaAcertada", Host.Lines);
        Assert.Contains("Audio Audio/OndaCanal2: BarraCarga", Host.Lines);
        var p = onda.GetComponent<LineRenderer>().GetPosition(1);
        // Point 1 follows y = Amplitude * sin(Pulse * 0.5).
        Assert.Equal(onda.Amplitude * Mathf.Sin(onda.Pulse * 0.5f), p.y, 4);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LeavingTheTargetPausesTheCharge()
    {
        Load();
        ReachTarget();
        Commands.Run("wait 1");
        // 0.04 s of Vertical up is enough to leave the target.
        Play.Run("axis Vertical 1", "wait 0.04", "axis Vertical 0");
        float fill = Fill;
        Commands.Run("wait 2");
        // The supply is part-filled and unchanged 2 s later. The charge pauses; it neither drains
        // nor restarts.
        Assert.InRange(fill, 0.1f, 0.9f);
        Assert.Equal(fill, Fill);
        Assert.False(OndaSin._Canal2.isPlaying);
        Assert.True(EventManager._CheckGenerator);
        Play.Run("axis Vertical -1", "wait 0.04", "axis Vertical 0", "wait 0.5");   // back on the target: the charge resumes
        Assert.True(OndaSin._Canal2.isPlaying);
        // Only one play line for BarraCarga: resuming does not log the clip starting again.
        Assert.Single(Host.Lines, l => l == "Audio Audio/OndaCanal2: BarraCarga");
        Assert.True(Fill > fill);
    }

    // Held on the knob, the pointer goes round it 5 degrees a frame (knob angle from, to, step): one step each frame.
    static void Turn(string knob, int from, int to, int step)
    {
        Vector3 c = Host.Find("CanvasGenerator/" + knob).transform.position;
        // Adding 360 before % 360 keeps a negative step in range: 0 - 5 + 360 = 355.
        for (int z = from; z != to; z = (z + step + 360) % 360)
        {
            // Knob angle 0 puts the pointer straight below the centre (a = -90 degrees). The 0.9
            // radius keeps it on the knob.
            float a = (z - 90) * Mathf.PI / 180;
            Input.mousePosition = c + new Vector3((float)System.Math.Cos(a), (float)System.Math.Sin(a), 0) * 0.9f;
            // The button goes down on the first frame only and stays held until the release after
            // the loop.
            if (z == from) Input.SetMouseButtonDown(0);
            Host.Frame();
        }
        Input.SetMouseButtonUp(0);
        Host.Frame();
    }

    [Fact]
    public void KnobsTurnWithinTheirClamps()
    {
        var onda = Load();
        Turn("Ancho", 355, 5, -5);
        // Turning Ancho changes only Pulse, and turning Alto changes only Amplitude.
        Assert.Equal(99.7f, onda.Pulse);
        Assert.Equal(3.7f, onda.Amplitude);
        Turn("Alto", 5, 355, 5);
        Assert.Equal(3.8f, onda.Amplitude);
        Assert.Equal(99.7f, onda.Pulse);
        Input.mousePosition = new Vector3(302, -2, 0);   // released: moving on the knob turns nothing
        Host.Frame();
        Assert.Equal(350, Host.Find("CanvasGenerator/Alto").transform.eulerAngles.z, 1);
        Turn("Ancho", 340, 20, 5);   // one step down (from Alto's 350), then up through 0
        Assert.Equal(99.77f, onda.Pulse, 3);
        Assert.Empty(Host.Exceptions);
    }
}
