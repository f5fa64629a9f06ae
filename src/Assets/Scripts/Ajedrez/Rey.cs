/*
 * Checks king moves: a destination is accepted only when it lies at most one row and one column
 * away. Each accepted case passes the square to CanKill, which allows an empty square or an
 * opposing piece.
 */
using UnityEngine;

public class Rey : Figura
{
    void Awake()
    {
        _Figura = 5;
    }
    public override bool Move(int i, int j, int k, int h)
    {
        if (i == k && j == h)
        {
            Debug.Log("No lo puedes mover a la misma casilla");
            return false;
        }

        //Evitar los saltos 
        if (j + 1 == h)
        {
            //Derecha arriba
            if (i + 1 == k)
            {
                // CanKill returns false when the square holds a piece of the king's own colour.
                return CanKill(k, h);
            }

            //Derecha abajo
            if (i - 1 == k)
            {
                return CanKill(k, h);
            }

            //Derecha medio
            if (i == k)
            {
                return CanKill(k, h);
            }
        }
        else if (j - 1 == h)
        {
            //Izquierda arriba
            if (i + 1 == k)
            {
                return CanKill(k, h);
            }

            //Izquierda abajo
            if (i - 1 == k)
            {
                return CanKill(k, h);
            }

            //Izquierda medio
            if (i == k)
            {
                return CanKill(k, h);
            }
        }
        else if (j == h)
        {
            //Medio arriba
            if (i + 1 == k)
            {
                return CanKill(k, h);
            }

            //Medio abajo
            if (i - 1 == k)
            {
                return CanKill(k, h);
            }

            //Medio medio
            if (i == k)
            {
                return CanKill(k, h);
            }
        }

        // Reached for any step of two or more in either direction. Example: from (0,4) to (2,4),
        // j==h, but k is neither i+1 nor i-1.
        return false;
    }
}
