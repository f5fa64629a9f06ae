using UnityEngine;

public class Torre : Figura
{
    void Awake()
    {
        _Figura = 3;
    }
    public override bool Move(int i, int j, int k, int h)
    {
        if (i == k && j == h)
        {
            Debug.Log("No lo puedes mover a la misma casilla");
            return false;
        }

        //Esta en la misma fila
        if (i == k)
        {
            //La torre se mueve hacia su derecha
            if (j < h)
            {
                //For para comprobar si hay alguien en el camino
                for (int f = j+1; f <= h; f++)
                {
                    //La casilla a la que queremos mover la torre
                    if(f==h)
                    {
                        return CanKill(k, h);
                    }
                    
                    //La casilla a la que queremos moveros esta ocupada
                    if(myTablero.CasillaOcupada(k,f))
                    {
                        return false;
                    }
                }

                return true;
            }
            //La torre se mueve hacia su izquierda
            else
            {
			    
                
                for (int f = j-1; f >= h; f--)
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
        else if(j==h)
        {
            //La torre se mueve hacia arriba
            if(i<k)
            {
                for (int f = i+1; f <= k; f++)
                {
                    if (f == k)
                    {
                        return CanKill(k, h);
                    }

                    if (myTablero.CasillaOcupada(f,h))
                    {
                        return false;
                    }
                }

                return true;
            }
            //La torre se mueve hacia abajo
            else
            {
                for (int f = i-1; f >= k; f--)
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
}
