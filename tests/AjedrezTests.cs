// The chess puzzle through the example's Ajedrez scene: Légal's trap wins; the pieces' rules.
using System.Linq;
using UnityEngine;
using Xunit;

public class AjedrezTests
{
    [Fact]
    public void LegalsTrapWins()
    {
        Play.Load("Ajedrez");
        // Each move is two presses, the piece's square and then its target. The waits let the AI's
        // reply play out.
        Play.Run("press Tablero/2,5", "press Tablero/4,4", "wait 3",
                 "press Tablero/3,2", "press Tablero/6,5", "wait 3",
                 "press Tablero/2,2", "press Tablero/4,3", "wait 5");
        // Squares are "i,j" children of Tablero, and the piece stands as the square's first child.
        Assert.Equal("Alfil", Host.Find("Tablero/0,3").transform.GetChild(0).name);
        Assert.Equal("Rey", Host.Find("Tablero/6,4").transform.GetChild(0).name);
        Assert.True(Host.Find("WinPanel").activeSelf);
        Assert.False(Host.Find("LosePanel").activeSelf);
        // Exceptions from message methods are reported rather than thrown (Msg.Call), so they are
        // checked here.
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void OnlyALegalMoveCountsAndTheTurnComesBack()
    {
        // A refused try on the winning square marks nothing: the legal move after it loses.
        Play.Load("Ajedrez");
        Play.Run("press Tablero/2,5", "press Tablero/4,4", "wait 3", "press Tablero/3,2", "press Tablero/6,5", "wait 3",
                 "press Tablero/0,0", "press Tablero/4,3", "press Tablero/0,1", "wait 5");
        Assert.False(Host.Find("WinPanel").activeSelf);
        Assert.True(Host.Find("LosePanel").activeSelf);
        // The AI's move from the square its king has left is refused, and the player moves again.
        Play.Load("Ajedrez");
        Play.Run("press Tablero/3,2", "press Tablero/6,5", "wait 3", "press Tablero/1,0", "press Tablero/2,0", "wait 3", "press Tablero/1,1");
        // The last line is the selection log of the third press, so the refused move handed the
        // turn back.
        Assert.Equal("Log: Figura Seleccionada", Host.Lines[^1]);
        Assert.Empty(Host.Exceptions);
    }

    // piece, from, to, allowed: for each piece a legal move, an illegal one, a blocked path, its own colour.
    static readonly (string piece, int i, int j, int k, int h, bool ok)[] Rules =
    {
        ("Peon", 1, 0, 3, 0, true), ("Peon", 1, 0, 2, 1, false), ("Peon", 1, 2, 3, 2, false), ("Peon", 1, 3, 2, 2, false),
        ("Peon", 6, 0, 4, 0, true), ("Peon", 4, 4, 3, 4, false), ("Peon", 4, 4, 3, 3, false),
        ("Caballo", 2, 5, 4, 4, true), ("Caballo", 2, 5, 3, 5, false), ("Caballo", 2, 5, 1, 3, false), ("Caballo", 7, 6, 5, 5, true),
        ("Alfil", 3, 2, 6, 5, true), ("Alfil", 3, 2, 3, 3, false), ("Alfil", 3, 2, 7, 6, false), ("Alfil", 0, 2, 1, 3, false),
        ("Torre", 0, 7, 0, 5, true), ("Torre", 0, 7, 1, 6, false), ("Torre", 0, 0, 0, 3, false), ("Torre", 0, 7, 0, 4, false),
        ("Torre", 7, 7, 7, 6, false),
        ("Reina", 0, 3, 1, 4, true), ("Reina", 0, 3, 2, 4, false), ("Reina", 0, 3, 3, 6, false), ("Reina", 0, 3, 1, 3, false),
        ("Reina", 7, 3, 6, 4, true),
        ("Rey", 0, 4, 0, 5, true), ("Rey", 0, 4, 2, 4, false), ("Rey", 0, 4, 1, 3, false), ("Rey", 7, 4, 7, 5, false),
    };

    [Fact]
    public void PiecesMoveByTheirRules()
    {
        Play.Load("Ajedrez");
        // Lists every failing row rather than stopping at the first. A row fails on a wrong piece
        // type as well as on a wrong verdict.
        var wrong = Rules.Where(r =>
        {
            var f = Host.Find($"Tablero/{r.i},{r.j}").GetComponentInChildren<Figura>();
            return f.GetType().Name != r.piece || f.Move(r.i, r.j, r.k, r.h) != r.ok;
        }).ToList();
        Assert.Empty(wrong);
        Assert.Empty(Host.Exceptions);
    }
}
