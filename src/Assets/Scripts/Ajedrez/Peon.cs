using UnityEngine;

public class Peon : Figura
{
    void Awake()
    {
        _Figura = 0;
    }
    /// <summary>
    /// White advances toward higher rows, black toward lower ones. Accepted moves are a one-step
    /// advance onto an empty square, a diagonal capture of the opposite colour, or a two-step
    /// advance from the starting row (1 for white, 6 for black) with both squares empty. Everything
    /// else ends at the final false.
    /// </summary>
    public override bool Move(int i, int j, int k, int h)
    {
        if(i==k && j==h)
        {
            Debug.Log("No lo puedes mover a la misma casilla");
            return false;
        }

        if(negro==false)
        {
            //Blanco
            //Se mueve de i menor a k mayor
            if (i < k)
            {
                //Si se mueve un paso al frente
                if (k == i + 1)
                {
                    //Si trata de comer a la izquierda o a la derecha
                    if (h==j+1 || h==j-1)
                    {
                        //Si el que tiene delante es el contrario
                        if (myTablero.CasillaOcupada(k, h) && myTablero.GetButton(k, h).GetComponentInChildren<Figura>().negro == true)
                        {
                            Debug.Log("Comer pieza rival");
                           //Comer
                            return true;
                        }
                    }

                    //Si trate de avanzar y la ficha no esta vacia
                    if (myTablero.CasillaOcupada(k, h))
                    {
                        Debug.Log("Movimiento bloqueado");
                        return false;
                    }

                    if(j==h)
                    {
                        //Avanzar
                        return true;
                    }
                }
                else
                {
                    //Movimiento extralograrito para dos movimientos en vanguardia
                    if (i==1 && k==i+2 && j==h)
                    {
                        if(myTablero.CasillaOcupada(k,h) || myTablero.CasillaOcupada(k-1,h))
                        {
                            Debug.Log("Movimiento bloqueado");
                            return false;
                        }

                        return true;
                    }
                }

            }
            else
            {
                //Error
                Debug.Log("No puedes moverlo hacia abajo");
            }
        }
        else
        {
            //Negro
            if (i > k)
            {
                //Si se mueve un paso al frente
                if (k == i - 1)
                {
                    //Si trata de comer a la izquierda o a la derecha
                    if (h == j-1 || h == j+1)
                    {
                        //Si el que tiene delante es el contrario
                        if (myTablero.CasillaOcupada(k, h) && myTablero.GetButton(k, h).GetComponentInChildren<Figura>().negro == false)
                        {
                            Debug.Log("Comer pieza rival");
                            //Comer
                            return true;
                        }
                    }

                    //Si trate de avanzar y la ficha no esta vacia
                    if (myTablero.CasillaOcupada(k, h))
                    {
                        Debug.Log("Movimiento bloqueado");
                        return false;
                    }

                    if (j == h)
                    {
                        //Avanzar
                        return true;
                    }

                }
                else
                {
                    //Movimiento extralograrito para dos movimientos en vanguardia
                    if (i == 6 && k == i - 2 && j == h)
                    {
                        if (myTablero.CasillaOcupada(k, h) || myTablero.CasillaOcupada(k+1, h))
                        {
                            Debug.Log("Movimiento bloqueado");
                            return false;
                        }

                        return true;
                    }
                }
            }
        }
        return false;
    }
}
