using UnityEngine;

/// <summary>
/// Base piece. Codes set in Awake: Peon 0, Alfil 1, Caballo 2, Torre 3, Reina 4, Rey 5; -1 for the
/// base.
/// </summary>
public class Figura : MonoBehaviour
{
    public bool negro;
    /// <summary>
    /// Static, so the single SetTablero call from Tablero.Start serves every piece.
    /// </summary>
    protected static Tablero myTablero;

    protected int _Figura=-1;

    public void SetTablero(Tablero tab)
    {
        myTablero = tab;
    }

    public int getFigura()
    {
        return _Figura;
    }

    /// <summary>
    /// The base class rejects every move.
    /// </summary>
    public virtual bool Move(int i,int j,int k,int h)
    {
        return  false;
    }

    /// <summary>
    /// Checks only the destination, not the path. An empty square is always allowed; an occupied
    /// one is allowed only when it holds the opposite colour.
    /// </summary>
    protected bool CanKill(int k,int h)
    {
        if (myTablero.CasillaOcupada(k, h))
        {
            //Comprobamos si es del mismo color
            if (!negro)
            {
                //Nuestra is NO Negra
                //Comprobamos que la figura a la que queremos mover es negra
                if (myTablero.GetButton(k, h).GetComponentInChildren<Figura>().negro)
                {
                    //Podemos mover
                    Debug.Log("Comer pieza rival");
                    return true;
                }
                else
                {
                    Debug.Log("Movimiento bloqueado");
                    //El movimiento no es legal
                    return false;
                }
            }
            else
            {
                //NOS MUEVE NEGRO
                //Comprobar que las figuras a las que intentamos moverse son blancas
                if (!myTablero.GetButton(k, h).GetComponentInChildren<Figura>().negro)
                {
                    Debug.Log("Comer pieza rival");
                    //Podemos mover
                    return true;
                }
                else
                {
                    Debug.Log("Movimiento bloqueado");
                    //El movimiento no es legal
                    return false;
                }
            }
        }
        else
        {
            return true;
        }
    }
}
