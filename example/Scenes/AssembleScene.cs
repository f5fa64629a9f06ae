// The arm assembly canvas (CanvasBrazo) of the room, and the scene "Assemble": the room with it open.
using UnityEngine;
using UnityEngine.UI;

public static class AssembleScene
{
    // TODO (issue 4): slots, pieces, drop zones, MapImage, buttons, hologram sweep source.
    public static GameObject Canvas(GameObject mainDevicePanel)
    {
        var canvas = Make.Obj("CanvasBrazo", active: false);
        Make.Add<AssembleManager>(canvas).MainPanelCanvas = mainDevicePanel;
        return canvas;
    }
}
