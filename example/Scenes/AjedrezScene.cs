// The chess puzzle "Ajedrez", as its Unity scene: the Tablero with its 64 squares (child i*8+j, named "i,j";
// i = rank - 1, j = file, a = 0), the pieces of Légal's trap before White's 5th move, the win and lose panels,
// and the Restart / Exit buttons.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class AjedrezScene
{
    // Rank 1 first; upper case White, lower case Black; P N B R Q K as in English notation.
    // 1.e4 e5 2.Nf3 d6 3.Bc4 Bg4 4.Nc3 g6
    static readonly string[] Position =
    {
        "R.BQK..R", "PPPP.PPP", "..N..N..", "..B.P.b.",
        "....p...", "...p..p.", "ppp..p.p", "rn.qkbnr",
    };

    static readonly Type[] Pieces = { typeof(Peon), typeof(Caballo), typeof(Alfil), typeof(Torre), typeof(Reina), typeof(Rey) };

    public static void Build()
    {
        var tablero = Make.Add<Tablero>("Tablero");
        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 8; j++)
            {
                Button b = null;
                b = Make.Btn($"{i},{j}", tablero.transform, () => tablero.SelectCasilla(b));
                Make.Add<Casilla>(b.gameObject);
                char c = Position[i][j];
                int kind = "PNBRQK".IndexOf(char.ToUpperInvariant(c));
                if (kind < 0) continue;
                var pieza = Make.Obj(Pieces[kind].Name, b.transform);
                Make.Add<Image>(pieza);
                ((Figura)pieza.AddComponent(Pieces[kind])).negro = char.IsLower(c);
            }
        tablero.WinPanel = Make.Obj("WinPanel", null, false);
        tablero.LosePanel = Make.Obj("LosePanel", null, false);
        Make.Btn("Restart", null, tablero.Restart);
        Make.Btn("Exit", null, tablero.Exit);
    }
}
