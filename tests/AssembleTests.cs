// The arm assembly through the example's Assemble scene (the room with CanvasBrazo open): dragging the pieces
// into the slots, and the Assemble button's verdict.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from Load, so the drag and arm statics begin at their defaults. The drops at x
/// 97, 100 and 103 aim at the slots pos0, pos1 and pos2 in turn.
/// </summary>
public class AssembleTests
{
    /// <summary>
    /// Every path is under CanvasBrazo, so C goes in front of each piece, slot and image name.
    /// </summary>
    const string C = "CanvasBrazo/";

    static void Load()
    {
        Play.Load("Assemble");
        // This is set after Play.Load, which resets every static to its default. The tests then
        // read it back to see whether Assemble cleared it.
        EventManager._CheckArmDevice = true;
    }

    // What the piece's event triggers send while the player drags it to (x, y).
    static void Drag(string piece, float x, float y)
    {
        // The mouse moves before OnDrag, so the handlers see the pointer at (x, y) when the piece
        // is dropped.
        Play.Run($"call {C}{piece} OnBeginDrag", $"mouse {x} {y}", $"call {C}{piece} OnDrag", $"call {C}{piece} OnEndDrag");
    }

    /// <summary>
    /// The map's sprite name shows the verdict: Normal at rest, then Mal or Bien after Assemble.
    /// </summary>
    static string Map() => Host.Find(C + "MapImage").GetComponent<Image>().sprite.name;
    static string Sound() => Host.Find("Audio/AssembleCanal").GetComponent<AudioSource>().clip.name;

    [Fact]
    public void PieceDropsIntoAFreeSlotOrGoesBack()
    {
        Load();
        Assert.Contains("Audio CanvasBrazo/BarridoHolograma: BarridoHolograma", Host.Lines);
        var piece = Host.Find(C + "Piezas/Pieza0").transform;
        Commands.Run($"call {C}Piezas/Pieza0 OnBeginDrag");
        Commands.Run($"call {C}pos0 OnPointerEnter");
        // While a piece is dragged, entering a slot scales it to 1.5 and leaving the slot sets it
        // back to 1.
        Assert.Equal(1.5f, piece.localScale.x);
        Commands.Run($"call {C}pos0 OnPointerExit");
        Assert.Equal(1f, piece.localScale.x);
        Commands.Run("mouse 97.5 2.5");
        Commands.Run($"call {C}Piezas/Pieza0 OnDrag");
        Commands.Run($"call {C}Piezas/Pieza0 OnEndDrag");
        Assert.Equal(C + "pos0/Pieza0", Host.PathOf(piece.gameObject));
        // Dropped at (97.5, 2.5), the piece is put under pos0 and snapped to the slot's (97, 2),
        // not left at the pointer.
        Assert.Equal(new Vector3(97, 2, 0), piece.position);

        Drag("Piezas/Pieza1", 97, 2);     // a full slot
        Drag("Piezas/Pieza2", 50, 50);    // nowhere
        // Pieza1 (aimed at the taken pos0) and Pieza2 (dropped on nothing) are both still under
        // Piezas, at (103, -2) and (97, -2).
        Assert.Equal(new Vector3(103, -2, 0), Host.Find(C + "Piezas/Pieza1").transform.position);
        Assert.Equal(new Vector3(97, -2, 0), Host.Find(C + "Piezas/Pieza2").transform.position);
        // After OnEndDrag the static dragged item is cleared.
        Assert.Null(DragMe.itemBeingDragged);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AssembleJudgesTheSlots()
    {
        Load();
        Drag("Piezas/Pieza0", 97, 2);
        Drag("Piezas/Pieza1", 100, 2);
        Commands.Run($"press {C}Assemble");   // pos2 empty
        Assert.Equal("Mal", Map());
        Assert.Equal("Fallo", Sound());
        // After two seconds the map is back to Normal, so the next press is judged on its own.
        Commands.Run("wait 2");
        Assert.Equal("Normal", Map());
        Drag("Piezas/Pieza2", 103, 2);
        Commands.Run($"press {C}Assemble");
        Assert.Equal("Bien", Map());
        Assert.Equal("Acierto", Sound());
        Assert.False(EventManager._CheckArmDevice);

        // This round uses the same three slots but with Pieza0 and Pieza1 swapped. It is judged
        // Mal and leaves the flag set, so the verdict depends on which piece sits in which slot,
        // not only on every slot being full.
        Load();
        Drag("Piezas/Pieza1", 97, 2);
        Drag("Piezas/Pieza0", 100, 2);
        Drag("Piezas/Pieza2", 103, 2);
        Commands.Run($"press {C}Assemble");
        Assert.Equal("Mal", Map());
        Assert.Equal("Fallo", Sound());
        Assert.True(EventManager._CheckArmDevice);
        Assert.Empty(Host.Exceptions);
    }
}
