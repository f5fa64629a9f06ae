// The light cylinders puzzle (LuzCilindro) alone.
using UnityEngine;
using UnityEngine.UI;

public static class CilindrosScene
{
    // TODO (issue 4)
    public static void Build()
    {
        Make.Add<LuzCilindro>("LuzCilindro", null, false);
    }
}
