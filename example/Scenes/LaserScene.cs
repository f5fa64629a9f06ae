// The laser canvas (CanvasLaser) of the room, and the scene "Laser": the room with it open.
using UnityEngine;
using UnityEngine.UI;

public static class LaserScene
{
    // TODO (issue 5): beams, mirrors, prism, crystals, bases, power receptor, buttons.
    public static LaserManager Canvas()
    {
        return Make.Add<LaserManager>("CanvasLaser", null, false);
    }
}
