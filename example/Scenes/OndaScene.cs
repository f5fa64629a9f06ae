// The generator canvases (CanvasGenerator, CanvasGenerator2) of the room, and the scene "Onda": the room with
// them open and the wave launched.
using UnityEngine;
using UnityEngine.UI;

public static class OndaScene
{
    // CanvasGenerator (at x = 300): the knobs Ancho (pulse) and Alto (amplitude) with their colliders, the energy
    // supply, the LED and the close button. CanvasGenerator2: the wave (OndaSin, its line and its beep).
    public static OndaSin Canvas(out GameObject canvas, out GameObject canvas2)
    {
        canvas = Make.Obj("CanvasGenerator", active: false);
        canvas.transform.localPosition = new Vector3(300, 0, 0);
        var panel = Make.Add<CanvasOndaScript>(canvas);
        canvas2 = Make.Obj("CanvasGenerator2", active: false);
        canvas2.transform.localPosition = new Vector3(300, 0, 0);
        panel.Canvas2 = canvas2;

        var onda = Make.Add<OndaSin>(canvas2);
        Make.Add<LineRenderer>(canvas2).positionCount = 50;
        Make.Add<AudioSource>(canvas2);
        onda.AnchoRotation = Knob("Ancho", canvas.transform, -2);
        onda.AltoRotation = Knob("Alto", canvas.transform, 2);
        onda.EnergySupply = Make.Add<Image>("EnergySupply", canvas.transform);
        onda.EnergySupply.transform.localPosition = new Vector3(0, 4, 0);
        onda.EnergySupply.fillAmount = 0;
        onda.LedAnim = Make.Add<Animator>("Led", canvas.transform);
        onda.LedAnim.transform.localPosition = new Vector3(4, 4, 0);
        Make.Btn("Close", canvas.transform, panel.Close).transform.localPosition = new Vector3(6, 6, 0);
        return onda;
    }

    // A knob 2 x 2 at (300 + x, -3), turned to 180 degrees as OndaSin's starting value.
    static Transform Knob(string name, Transform parent, float x)
    {
        var knob = Make.Obj(name, parent);
        knob.transform.localPosition = new Vector3(x, -3, 0);
        knob.transform.localRotation = Quaternion.Euler(0, 0, 180);
        Make.Add<Image>(knob).sprite = new Sprite("Boton" + name);
        Make.Add<BoxCollider2D>(knob).size = new Vector2(2, 2);
        return knob.transform;
    }
}
