// The light cylinders puzzle (LuzCilindro) alone: the four cylinders (an Image with an Animator and a Text showing
// its position, 0..7) and an up and a down button for each (Up_N calls Move_N(1), Down_N calls Move_N(0)).
using UnityEngine;
using UnityEngine.UI;

public static class CilindrosScene
{
    public static void Build()
    {
        var luz = Make.Add<LuzCilindro>("LuzCilindro");
        var cylinders = new Image[4];
        for (int n = 0; n < 4; n++)
        {
            cylinders[n] = Make.Add<Image>($"Cylinder_{n}", luz.transform);
            Make.Add<Animator>(cylinders[n].gameObject);
            Make.Txt("Text", cylinders[n].transform);
        }
        luz.Cylinder_0 = cylinders[0];
        luz.Cylinder_1 = cylinders[1];
        luz.Cylinder_2 = cylinders[2];
        luz.Cylinder_3 = cylinders[3];
        Make.Btn("Up_0", null, () => luz.Move_0(1));
        Make.Btn("Down_0", null, () => luz.Move_0(0));
        Make.Btn("Up_1", null, () => luz.Move_1(1));
        Make.Btn("Down_1", null, () => luz.Move_1(0));
        Make.Btn("Up_2", null, () => luz.Move_2(1));
        Make.Btn("Down_2", null, () => luz.Move_2(0));
        Make.Btn("Up_3", null, () => luz.Move_3(1));
        Make.Btn("Down_3", null, () => luz.Move_3(0));
    }
}
