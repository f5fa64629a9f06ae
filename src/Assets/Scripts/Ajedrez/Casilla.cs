/*
 * A board square that keeps its grid coordinates, set by Tablero.Start, and caches its child
 * Figura's type code in _Figura and in usado, which Tablero.CasillaOcupada reads. After a piece is
 * reparented, SetFigura must run on both squares, as Tablero.Move and MoveIA do, or the cache goes
 * stale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Casilla : MonoBehaviour
{
    public bool usado;

    Image myImage;
    Button myButton;

    public int i, j;

    int _Figura = -1;

    public void SetPosition(int i,int j)
    {
        this.i = i;
        this.j = j;
    }

    public int getFigura()
    {
        return _Figura;
    }

    void Start()
    {
        myImage = this.GetComponentInChildren<Image>();
        myButton = this.GetComponent<Button>();

        SetFigura();
    }

    public void SetFigura()
    {
        if (this.GetComponentInChildren<Figura>())
        {
            _Figura = this.GetComponentInChildren<Figura>().getFigura();
            // A child that is a plain Figura, with code -1, counts as an empty square.
            if (_Figura != -1)
            {
                usado = true;
            }
            else
            {
                usado = false;
            }
        }
        else
        {
            _Figura = -1;
            usado = false;
        }
    }

    public void SetUsado()
    {
        usado = false;
    }

    public bool MoveFigura(int k,int h)
    {
        return this.GetComponentInChildren<Figura>().Move(i,j,k,h);
    }

    public void MarcarCasilla()
    {

    }

    public void DesmarcarCasilla()
    {

    }

    
}
