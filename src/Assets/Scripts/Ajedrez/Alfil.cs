/*
 * Checks bishop moves for the board, with different behaviour by colour. For a white bishop, Move
 * picks one of four diagonal directions from the signs of k-i and h-j and walks that diagonal
 * square by square. It fails at the first occupied square before the destination and passes the
 * destination itself to CanKill. For a black bishop the destination is ignored: it scans down and
 * to the left from its own square and, on finding a white piece, asks Tablero.SetIA_Destiny to
 * move there.
 */
using UnityEngine;

public class Alfil : Figura
{
    void Awake()
    {
        // Casilla.SetFigura reads type code 1, and any code other than -1 marks the square as
        // used.
        _Figura = 1;
    }
    
    public override bool Move(int i, int j, int k, int h)
    {
        if (i == k && j == h)
        {
            Debug.Log("No lo puedes mover a la misma casilla");
            return false;
        }

        if (negro==false)
        {
            #region Mover
            if (j < h)
            {
                //Derecha
                if (i < k)
                {
                    ///Arriba
                    for (int f = i + 1, y = j + 1; f < 8 && y < 8; f++, y++)
                    {
                        // The destination is tested before occupancy, so a piece standing there
                        // goes to CanKill as a possible capture instead of blocking. Example: from
                        // (3,2) to (6,5) the walk visits (4,3), (5,4), then (6,5).
                        if (f == k && y == h)
                        {
                            return CanKill(k, h);
                        }

                        // Any occupied square before the destination blocks the move. A
                        // destination off this diagonal is never met, so the loop runs to the
                        // board edge and Move returns false.
                        if (myTablero.CasillaOcupada(f, y))
                        {
                            return false;
                        }
                    }

                }
                else
                {
                    //Abajo
                    for (int f = i - 1, y = j + 1; f >= 0 && y < 8; f--, y++)
                    {
                        if (f == k && y == h)
                        {
                            return CanKill(k, h);
                        }
                        if (myTablero.CasillaOcupada(f, y))
                        {
                            return false;
                        }
                    }

                }
            }
            else
            {
                //Izquierda
                if (i < k)
                {
                    //Arriba
                    for (int f = i + 1, y = j - 1; f < 8 && y >= 0; f++, y--)
                    {
                        if (f == k && y == h)
                        {
                            return CanKill(k, h);
                        }

                        if (myTablero.CasillaOcupada(f, y))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //Abajo
                    for (int f = i - 1, y = j - 1; f >= 0 && y >= 0; f--, y--)
                    {
                        if (f == k && y == h)
                        {
                            return CanKill(k, h);
                        }
                        if (myTablero.CasillaOcupada(f, y))
                        {
                            return false;
                        }
                    }
                }
            }
            #endregion
        }
        else
        //SOMOS NEGRO
        //El alfil negro solo trata de comer una pieza
        {
            for (int f = i - 1, y = j - 1; f >= 0 && y >= 0; f--, y--)
            {
                if (myTablero.CasillaOcupada(f, y))
                {
                    //Comer
                    if(!myTablero.GetButton(f,y).GetComponentInChildren<Figura>().negro)
                    {
                        myTablero.SetIA_Destiny(i, j, f, y);
                    }

                    // The scan ends at the first occupied square whatever its colour, so a black
                    // piece there also stops it.
                    return CanKill(f, y);
                }
            }
        }
        return false;
    }
}
