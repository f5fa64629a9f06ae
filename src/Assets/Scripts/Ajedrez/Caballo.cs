using UnityEngine;

public class Caballo : Figura
{
    void Awake()
    {
        _Figura = 2;
    }
    
    /// <summary>
    /// Knight piece: only the eight L-shaped offsets are accepted, for both colours. Squares in
    /// between are never checked, because the knight jumps; only the destination goes through
    /// CanKill. Example: (1,1) to (3,2) matches i+2 and j+1.
    /// </summary>
    public override bool Move(int i, int j, int k, int h)
    {
        if (i == k && j == h)
        {
            Debug.Log("No lo puedes mover a la misma casilla");
            return false;
        }

        //Caballo se mueve en L
        if (j < h)
        {
            ///Esta a la derecha
            if(i<k)
            {
                //Dos al frente y uno a la derecha
                if (i+2 == k && j+1 == h)
                {
                    return CanKill(k,h);
                }

                //Un al frente y dos a la derecha
                if (i + 1 == k && j + 2 == h)
                {
                    return CanKill(k, h);
                }
            }
            else
            {
                //Dos hacia atras y uno a la derecha
                if (i - 2 == k && j + 1 == h)
                {
                    return CanKill(k, h);
                }

                //Un al atras y dos a la derecha
                if (i - 1 == k && j + 2 == h)
                {
                    return CanKill(k, h);
                }
            }
        }
        else
        {
            //está a la izquierda
            if (i < k)
            {
                //Dos al delante y uno a la izquierda
                if (i + 2 == k && j - 1 == h)
                {
                    return CanKill(k, h);
                }
                //Uno al delante y dos a la izquierda
                if (i + 1 == k && j - 2 == h)
                {
                    return CanKill(k, h);
                }
            }
            else
            {
                //Dos atrás y uno a la  Izquierda
                if (i - 2 == k && j - 1 == h)
                {
                    return CanKill(k, h);
                }

                //Un atrás y dos a la izquierda
                if (i - 1 == k && j - 2 == h)
                {
                    return CanKill(k, h);
                }
            }
        }
        
        return false;
    }
}
