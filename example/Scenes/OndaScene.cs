// The generator canvases (CanvasGenerator, CanvasGenerator2) of the room, and the scene "Onda": the room with
// them open and the wave launched.
using UnityEngine;
using UnityEngine.UI;

public static class OndaScene
{
    // TODO (issue 6): knobs, line, energy supply, LED, close button.
    public static OndaSin Canvas(out GameObject canvas, out GameObject canvas2)
    {
        canvas = Make.Obj("CanvasGenerator", active: false);
        canvas2 = Make.Obj("CanvasGenerator2", active: false);
        Make.Add<CanvasOndaScript>(canvas).Canvas2 = canvas2;
        return Make.Add<OndaSin>(canvas2);
    }
}
