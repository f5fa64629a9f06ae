using UnityEngine;

/// <summary>
/// Queen piece, code 4.
/// </summary>
public class Reina : Figura
{
    void Awake()
    {
        _Figura = 4;
    }

    /// <summary>
    /// A straight move is settled by MoveTorre. A non-straight move makes MoveTorre return false,
    /// so MoveAlfil then decides.
    /// </summary>
    public override bool Move(int i, int j, int k, int h)
    {
        if (i == k && j == h)
        {
            Debug.Log("No lo puedes mover a la misma casilla");
            return false;
        }

        return MoveTorre(i, j, k, h) || MoveAlfil(i, j, k, h);
    }

    /// <summary>
    /// Same path rule as Torre.Move. Only same-row or same-column moves are considered. Squares
    /// after the origin are walked toward the destination; the destination goes to CanKill, and an
    /// earlier occupied square blocks.
    /// </summary>
    bool MoveTorre(int i, int j, int k, int h)
    {
        //Esta en la misma fila
        if (i == k)
        {
            //La torre se mueve hacia su derecha
            if (j < h)
            {
                //For para comprobar si hay alguien en el camino
                for (int f = j + 1; f <= h; f++)
                {
                    //La casilla a la que queremos mover la torre
                    if (f == h)
                    {
                        return CanKill(k, h);
                    }

                    //La casilla a la que queremos moveros esta ocupada
                    if (myTablero.CasillaOcupada(k, f))
                    {
                        return false;
                    }
                }

                return true;
            }
            //La torre se mueve hacia su izquierda
            else
            {


                // Here j > h, since the same-square case was rejected in Move.
                for (int f = j - 1; f >= h; f--)
                {
                    if (f == h)
                    {
                        return CanKill(k, h);
                    }

                    if (myTablero.CasillaOcupada(k, f))
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        //La torre esta en la misma columna
        else if (j == h)
        {
            //La torre se mueve hacia arriba
            if (i < k)
            {
                for (int f = i + 1; f <= k; f++)
                {
                    if (f == k)
                    {
                        return CanKill(k, h);
                    }

                    if (myTablero.CasillaOcupada(f, h))
                    {
                        return false;
                    }
                }

                return true;
            }
            //La torre se mueve hacia abajo
            else
            {
                // Here i > k for the same reason.
                for (int f = i - 1; f >= k; f--)
                {
                    if (f == k)
                    {
                        return CanKill(k, h);
                    }

                    if (myTablero.CasillaOcupada(f, h))
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same diagonal walk as the white Alfil, used here for both colours. Off-diagonal destinations
    /// are never matched, and the loop ends at the board edge with false.
    /// </summary>
    bool MoveAlfil(int i, int j, int k, int h)
    {
        //Alfil se mueve derecha
        if (j < h)
        {
            Debug.Log("Derecha");
            //Alfil se mueve hacia arriba
            if (i < k)
            {
                Debug.Log("Arriba");
                //Derecha y Arriba
                for (int f = i + 1, y = j + 1; f < 8 && y < 8; f++, y++)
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
            //Alfil se mueve hacia abajo
            else
            {
                Debug.Log("Abajo");
                //Derecha y Abajo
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
        //Alfil se mueve izquierda
        else
        {
            Debug.Log("Izquierda");

            //Alfil se mueve hacia arriba
            if (i < k)
            {
                Debug.Log("Arriba");
                //Izquierda y Arriba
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
            //Abajo
            else
            {
                //Izquierda y Abajo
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

        return false;
    }
}
