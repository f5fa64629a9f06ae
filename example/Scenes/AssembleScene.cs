// The arm assembly canvas (CanvasBrazo) of the room, and the scene "Assemble": the room with it open.
// The canvas lies around (100, 0): the slots pos0..pos2 (ReceptorPieza 0..2, a 2×2 box collider each) at
// (97, 2), (100, 2), (103, 2); the pieces (Pieza, DragMe, no collider) in "Piezas" below them at y = -2, in the
// order Pieza2, Pieza0, Pieza1 (x = 97, 100, 103). The slots are the drop
// zones: each has an Image and a ResizeFiguraScript, whose OnPointerEnter/OnPointerExit its event trigger calls;
// the pieces' event triggers call DragMe's OnBeginDrag/OnDrag/OnEndDrag.
using UnityEngine;
using UnityEngine.UI;

public static class AssembleScene
{
    public static GameObject Canvas(GameObject mainDevicePanel)
    {
        var canvas = Make.Obj("CanvasBrazo", active: false);
        canvas.transform.localPosition = new Vector3(100, 0, 0);
        var manager = Make.Add<AssembleManager>(canvas);
        manager.MainPanelCanvas = mainDevicePanel;
        manager._AudioBarridoHolograma = Make.Add<AudioSource>("BarridoHolograma", canvas.transform);

        var slots = new Transform[3];
        for (int n = 0; n < 3; n++)
        {
            var slot = Make.Obj($"pos{n}", canvas.transform);
            slot.transform.localPosition = new Vector3(3 * n - 3, 2, 0);
            Make.Add<Image>(slot);
            Make.Add<BoxCollider2D>(slot).size = new Vector2(2, 2);
            Make.Add<ReceptorPieza>(slot).ReceptorID = n;
            Make.Add<ResizeFiguraScript>(slot);
            slots[n] = slot.transform;
        }
        manager.pos0 = slots[0];
        manager.pos1 = slots[1];
        manager.pos2 = slots[2];

        var piezas = Make.Obj("Piezas", canvas.transform);
        int[] order = { 2, 0, 1 };
        for (int i = 0; i < 3; i++)
        {
            int n = order[i];
            var pieza = Make.Obj($"Pieza{n}", piezas.transform);
            pieza.transform.localPosition = new Vector3(3 * i - 3, -2, 0);
            Make.Add<Image>(pieza);
            Make.Add<Pieza>(pieza).id = n;
            Make.Add<DragMe>(pieza);
        }

        manager.MapImage = Make.Add<Image>("MapImage", canvas.transform);
        manager.Normal = new Sprite("Normal");
        manager.Mal = new Sprite("Mal");
        manager.Bien = new Sprite("Bien");
        manager.MapImage.sprite = manager.Normal;

        Make.Btn("Assemble", canvas.transform, manager.Assemble);
        Make.Btn("Back", canvas.transform, () =>
        {
            BasicButtonSounds.GetBasicButtonSound().PlayBackWindow();
            manager.Back();
        });
        Make.Btn("Close", canvas.transform, () =>
        {
            BasicButtonSounds.GetBasicButtonSound().PlayCloseWindow();
            manager.Close();
        });
        return canvas;
    }
}
