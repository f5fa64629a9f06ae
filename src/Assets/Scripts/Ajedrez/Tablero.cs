using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Board controller. It builds the 8x8 grid from child Buttons, runs the player's two-click moves,
/// plays fixed AI replies chosen by flags, and shows the win or lose panel after three player
/// moves.
/// </summary>
public class Tablero : MonoBehaviour
{
    /// <summary>
    /// Indexed [row, column], matching Casilla.i and Casilla.j.
    /// </summary>
    Button[,] _Tablero;

    /// <summary>
    /// Selected is the first-click square, always holding a white piece; MoveSelect is the
    /// second-click target. Both are null between moves.
    /// </summary>
    Button Selected=null, MoveSelect=null;

    /// <summary>
    /// Number of completed player moves; it picks the case in ComprobarMove and IA_Turn.
    /// </summary>
    int movements = 0;
    /// <summary>
    /// WinPanel needs all three set; each is set only by a particular legal player move.
    /// </summary>
    bool check1=false, check2 = false, check3 = false;
    bool AlfilPos1 = false, AlfilPos2 = false, AlfilNegro = false;
    bool CaballoPos1 = false, CaballoPos2 = false, CaballoPos3 = false, CaballoPos4 = false, CaballoPos5 = false;
    /// <summary>
    /// False while the AI's delayed reply is pending, which blocks clicks and right-click cancel.
    /// </summary>
    bool PlayerTurn = true;

    public GameObject LosePanel, WinPanel;

    /// <summary>
    /// The first 64 children must be Buttons with a Casilla, in row-major order: child index = i*8
    /// + j, so child 19 becomes [2,3].
    /// </summary>
    void Start()
    {
        _Tablero = new Button[8, 8];

        int count = 0;

        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                _Tablero[i, j] = this.transform.GetChild(count).GetComponent<Button>();
                _Tablero[i, j].GetComponent<Casilla>().SetPosition(i, j);



                count++;
            }
        }
        // Requires a piece on [0,0] at start; because the field is static, this one call sets the
        // board for all pieces.
        _Tablero[0, 0].GetComponentInChildren<Figura>().SetTablero(this);

    }

    /// <summary>
    /// Indices outside 0..7 throw IndexOutOfRangeException.
    /// </summary>
    public bool CasillaOcupada(int i, int j)
    {
        return _Tablero[i, j].GetComponent<Casilla>().usado;
    }

    //Devuelve la casilla pedida
    public Button GetButton(int i, int j)
    {
        return _Tablero[i, j];
    }

    /// <summary>
    /// Right-click drops the selection and restores the white tint.
    /// </summary>
    private void Update()
    {
        //Cancelar Selección
        if(PlayerTurn && Input.GetMouseButtonDown(1))
        {
            if (Selected != null)
            {
                Selected.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            MoveSelect = null;
            Selected = null;
            Debug.Log("Figura Deseleccionado");
        }
    }

    /// <summary>
    /// Button click handler. The first click must hit a white piece. The second click tries the
    /// move on any square; capture colour rules live in each piece's Move through CanKill.
    /// </summary>
    public void SelectCasilla(Button ButtonSelected)
    {
        if (!PlayerTurn)
        {
            Debug.Log("No es tu turno melon");
            return;
        }

        //Hacer el primer clic
        if (Selected==null)
        {
            //Comprobamos que hay una ficha
            if (ButtonSelected.GetComponent<Casilla>().getFigura() != -1)
            {
                //Comprobamos que es una ficha blanca
                if (!ButtonSelected.GetComponent<Casilla>().GetComponentInChildren<Figura>().negro)
                {
                    Selected = ButtonSelected;
                    //Poner en amarillo la ficha seleccionada
                    Selected.GetComponent<Image>().color = new Color(1, 1, 0, 1);
                    Debug.Log("Figura Seleccionada");
                }
                else
                {
                    Debug.Log("No puedes mover las figuras del rival");
                }
            }
            else
            {
                Debug.Log("No has seleccionado ninguna figura");
            }
        }
        else
        {
            //Hacer segundo clic
            MoveSelect = ButtonSelected;
            //Comprobamos si se trata de una casilla vacia
            if (MoveSelect.GetComponent<Casilla>().getFigura() == -1)
            {
                //Movemos la ficha
                if(ComprobarMove())
                {
                    Move();
                }
                else
                {
                    Debug.Log("Movimiento no permitido");
                }

 			   return;
            }

            //Es una ficha del rival
            if (ComprobarMove())
            {
                Move();
            }
            else
            {
                Debug.Log("Movimiento no permitido");
            }
        }
    }

    /// <summary>
    /// The piece's own rules are checked first, so scripted flags are recorded only for legal
    /// moves. The flags never veto: a legal move always returns true.
    /// </summary>
    bool ComprobarMove()
    {
		//Casilla Amarilla
		Casilla myDestiny = MoveSelect.GetComponent<Casilla>();
        Casilla myPos = Selected.GetComponent<Casilla>();

        //Solo un movimiento legal marca las casillas
        if (!myPos.MoveFigura(myDestiny.i, myDestiny.j))
            return false;

        // movements still holds the count before this move; Move increments it afterwards.
        switch (movements)
        {
            case 0:

                if (myPos.i == 2 && myPos.j == 5)
			    {
				    //Si me estan seleccionando el caballo e7
				    if(myDestiny.i==4 && myDestiny.j==4)
				    {
					    //Lo mueven hacia C5
					    check1 = true;

					    CaballoPos2 = true;
				    }
				    else if(myDestiny.i == 4 && myDestiny.j==6)
				    {
					    //Lo mueven hacia G5
					    CaballoPos5 = true;
				    }	
			    }
			    else if(myPos.i==3 && myPos.j==2)
			    {
				    //Si me estan seleccionando el alfil c4
				    if(myDestiny.i==6 && myDestiny.j==5)
				    {
					    //Lo mueven G6
					    AlfilPos1 = true;
				    }
				    else if(myDestiny.i==4 && myDestiny.j==1)
				    {
					    //Lo mueven a E5
					    AlfilPos2 = true;
				    }
			    }
			    else if(myPos.i==2 && myPos.j==2)
			    {
				    //Lo mueven a a la casilla C3
				    if(myDestiny.i==4 && myDestiny.j==3)
				    {
					    //Lo mueven a D5
					    CaballoPos1 = true;
				    }
			    }
                
                
                break;
            // Like case 0, except that (3,2) to (6,5) also sets check2. A move from (4,3) counts
            // only if CaballoPos1 was set on an earlier move.
            case 1:

                if (myPos.i == 2 && myPos.j == 5)
                {
                    //Si me estan seleccionando el caballo e7
                    if (myDestiny.i == 4 && myDestiny.j == 4)
                    {
                        //Lo mueven hacia C5
                        check1 = true;

                        CaballoPos2 = true;
                    }
                    
                }
                else if (myPos.i == 3 && myPos.j == 2)
                {
                    //Si me estan seleccionando el alfil c4
                    if (myDestiny.i == 6 && myDestiny.j == 5)
                    {
                        //Lo mueven G6
                        check2 = true;
                        AlfilPos1 = true;
                    }
                    else if (myDestiny.i == 4 && myDestiny.j == 1)
                    {
                        //Lo mueven a E5
                        AlfilPos2 = true;
                    }
                }
                else if (myPos.i == 2 && myPos.j == 2)
                {
                    //Lo mueven a a la casilla C3
                    if (myDestiny.i == 4 && myDestiny.j == 3)
                    {
                        //Lo mueven a D5
                        CaballoPos1 = true;
                    }
                }

                else if (CaballoPos1 && myPos.i==4 && myPos.j==3)
			    {
				    //Si me estan seleccionando el caballo d5
				    if (myDestiny.i == 6 && myDestiny.j == 2)
				    {
					    //Lo mueven a c7
					    CaballoPos3 = true;
				    }
				    else if(myDestiny.i == 5 && myDestiny.j == 5)
				    {
					    //Lo mueven a f6
					    CaballoPos4 = true;
				    }
			    }
                break;
            // Any legal move landing on (4,3), from any origin, sets check3.
            case 2:
			    if(myDestiny.i==4 && myDestiny.j==3)
			    {
				    //Ganamos la partida
				    check3= true;
			    }
                break;
                
            default:
                Debug.Log("default porque?");
                break;
        }

        //La casilla eleccionada
        return true;
    }

    /// <summary>
    /// Used for AI moves. The origin must be occupied; &amp;&amp; skips MoveFigura on an empty
    /// square, whose missing child would fail. A black Alfil's Move may itself perform a move
    /// through SetIA_Destiny.
    /// </summary>
    bool ComprobarMove(Button myPos,Button myDestiny)
    {
        //Coordenadas del destino
        Casilla myPosDestiny = myDestiny.GetComponent<Casilla>();

        //Mueve la Ficha, si sigue en su casilla
        return myPos.GetComponent<Casilla>().usado && myPos.GetComponent<Casilla>().MoveFigura(myPosDestiny.i, myPosDestiny.j);
    }

    /// <summary>
    /// Called from the black Alfil's Move with (i, j) as origin and (n, m) as destination; the move
    /// happens at once.
    /// </summary>
    public void SetIA_Destiny(int i,int j,int n,int m)
    {
        //Coordenadas origen y destino
        Button myPos = GetButton(i,j);
        Button myDestiny = GetButton(n,m);

        //Mueve Ficha
        MoveIA(myPos, myDestiny);
    }

    /// <summary>
    /// Commits the player's move. Order matters: the pieces are reparented first, then both squares
    /// run SetFigura so usado matches the new children, and only then does the turn pass to the AI.
    /// </summary>
    void Move()
    {
        //Devolver el color a la ficha
        Selected.GetComponent<Image>().color = new Color(1, 1, 1, 1);

        //Move the Child
        Transform pieza = Selected.transform.GetChild(0);

        if (MoveSelect.transform.childCount > 0)
        {
            Destroy(MoveSelect.transform.GetChild(0).gameObject);
        }

        pieza.SetParent(MoveSelect.transform);
        // A zero local position centres the piece in its new square.
        pieza.GetComponent<RectTransform>().localPosition = Vector3.zero;

        Selected.GetComponent<Casilla>().SetFigura();
        MoveSelect.GetComponent<Casilla>().SetFigura();

        MoveSelect = null;
        Selected = null;

        Debug.Log("Movimiento hecho");
        

        Debug.Log("IA Turn");
        PlayerTurn = false;
        // Example: this becomes 1 after the first player move, selecting case 1 in IA_Turn.
        movements++;

        //Invocar IA en 2 segundos
        Invoke("IA_Turn", 2);
    }

    /// <summary>
    /// Same reparenting as Move, without the tint reset or the move counter; it hands the turn back
    /// to the player.
    /// </summary>
    void MoveIA(Button myPos,Button myDestiny)
    {
        Transform pieza = myPos.transform.GetChild(0);

        if (myDestiny.transform.childCount > 0)
        {
            Destroy(myDestiny.transform.GetChild(0).gameObject);
        }

        pieza.SetParent(myDestiny.transform);
        pieza.GetComponent<RectTransform>().localPosition = Vector3.zero;

        myPos.GetComponent<Casilla>().SetFigura();
        myDestiny.GetComponent<Casilla>().SetFigura();

        PlayerTurn = true;

        Debug.Log("IA Movimiento hecho");
    }

    /// <summary>
    /// Fixed replies keyed on movements and the flags from ComprobarMove. Each MoveIA runs only if
    /// ComprobarMove accepts the move; otherwise nothing moves, but the player still gets the turn
    /// back.
    /// </summary>
    void IA_Turn()
    {
        switch (movements)
        {
            case 1:
                Debug.Log("Movimiento 1 IA");

                if (AlfilPos1)
                {
                    //Movimiento alfil
                        Button myPos = GetButton(7, 4);
                        Button myDestiny = GetButton(6, 5);

                    //Comprobar que tiene alfil en Alfil 4, porque estamos seguros que el alfil se ha movido a G6
                    if (ComprobarMove(myPos, myDestiny))
					{
						MoveIA(myPos,myDestiny);
					}
                }
                else if (AlfilPos2)
                {
                    //Movimiento alfil
                    Button myPos = GetButton(7, 4);
                    Button myDestiny = GetButton(6, 4);

                    //Comprobar que tiene alfil en Alfil 4, porque estamos seguros que el alfil se ha movido a E5
                    if (ComprobarMove(myPos, myDestiny))
					{
						MoveIA(myPos, myDestiny);
					}
                }
                else
                {
                    //Mover Uno
                    Button myPos= GetButton(3, 6);
                    //Casilla con Red N
                    Button myDestiny = GetButton(0, 3);

                    if (ComprobarMove(myPos, myDestiny))
                    {
                      PlayerTurn = true;
                      AlfilNegro = true;
                    }
                    else
                    {
                        Debug.Log("Error movimiento IA");
                    }

                }

                // The turn is restored even when no piece moved.
                PlayerTurn = true;
                break;
            //SEGUNDO MOVIMIENTO
            case 2:
                Debug.Log("Movimiento 2 IA");

                // The else-if order sets priority: CaballoPos3 and CaballoPos4 win over the
                // bishop-based replies below.
                if(CaballoPos3)
                {
                    //Movimiento alfil
                    Button myPos = GetButton(7, 3);
                    Button myDestiny = GetButton(6, 2);

                    //Comprobar que tiene alfil en Alfil 4, porque estamos seguros que el alfil se ha movido a A7
                    if (ComprobarMove(myPos, myDestiny))
                    {
                        MoveIA(myPos, myDestiny);
                    }
                }
                else if(CaballoPos4)
                {
                    //Movimiento alfil
                        Button myPos = GetButton(7, 3);
                        Button myDestiny = GetButton(5, 5);

                    //Comprobar que tiene alfil en Alfil 4, porque estamos seguros que el alfil se ha movido a A5
                    if (ComprobarMove(myPos, myDestiny))
					{
						MoveIA(myPos, myDestiny);
					}
                }

                else if(AlfilPos2 )
                {
                    if(CaballoPos1)
                    {
                        //Si me come el caballo
                        if(GetButton(6,4).GetComponent<Casilla>().usado)
                        {
                            //Caballo 2 come Rey
                            if(GetButton(6,4).GetComponent<Casilla>().getFigura()== 5)
                            {
                                Button myPos = GetButton(6, 4);
                                Button myDestiny = GetButton(5, 4);

                                if (ComprobarMove(myPos, myDestiny))
					            {
						            MoveIA(myPos, myDestiny);         
					            }
                            }
                        }
                        else
                        {
                            //Movimiento alfil
								Button myPos = GetButton(7, 1);
								Button myDestiny = GetButton(6, 3);

                            //Estamos seguros que el alfil se ha movido a E5
                            if (ComprobarMove(myPos, myDestiny))
                            {
                                MoveIA(myPos, myDestiny);
                            }
                        }
                    }
                    else
                    {
                        //Movimiento alfil
                            Button myPos = GetButton(7, 1);
                            Button myDestiny = GetButton(6, 3);

                        //Estamos seguros que el alfil se ha movido a E5
                        if (ComprobarMove(myPos, myDestiny))
					    {
					    	MoveIA(myPos, myDestiny);
					    }
                    }    
                }
                else if(AlfilPos1 && CaballoPos5)
                {
                    //Movimiento alfil
                        Button myPos = GetButton(7, 4);
                        Button myDestiny = GetButton(6, 4);

                    //Comprobar que tiene alfil en Alfil 4, porque estamos seguros que el alfil se ha movido a G6
                    if (ComprobarMove(myPos, myDestiny))
					{
						MoveIA(myPos,myDestiny);
					}
                }
                 else if (!check1 && AlfilPos1)
                {
                    //Movimiento alfil
                        Button myPos = GetButton(7, 4);
                        Button myDestiny = GetButton(6, 5);

                    //Comprobar que tiene alfil en Alfil 4, porque estamos seguros que el alfil se ha movido a G6
                    if (ComprobarMove(myPos, myDestiny))
					{
						MoveIA(myPos,myDestiny);
					}
                }
				else if(check1 && check2)
				{
					//Movimiento alfil
                        Button myPos = GetButton(7, 4);
                        Button myDestiny = GetButton(6, 4);

					//Comprobar que tiene alfil en Alfil 4, porque estamos seguros que el alfil se ha movido a G6
					if (ComprobarMove(myPos, myDestiny))
					{
						MoveIA(myPos,myDestiny);
					}
				}
				else if(!AlfilNegro)
				{
					//Mover Uno
					Button myPos= GetButton(3, 6);
					//Casilla con Red N
					Button myDestiny = GetButton(0, 3);

					if (ComprobarMove(myPos,myDestiny))
					{
					  PlayerTurn = true;
					  AlfilNegro = true;
					}
				}
				else
				{
					//Me estan cambiando cosas, vamos a mover otra cosa
					//Movimiento alfil
						Button myPos = GetButton(7, 1);
						Button myDestiny = GetButton(6, 3);

					//Estamos seguros que el alfil se ha movido a E5
					if (ComprobarMove(myPos, myDestiny))
					{
						MoveIA(myPos, myDestiny);
					}
				}

                PlayerTurn = true;
                break;

                    //TERCER MOVIMIENTO
            case 3:
                Debug.Log("Movimiento 3 IA");

                // The panels appear after another 2 seconds. PlayerTurn is not restored, so input
                // stays locked from here on.
                Invoke("WinLosePanels", 2);

                break;
            default:
                Debug.Log("default porque?");
                break;
        }

    }

    /// <summary>
    /// Win only when check1, check2 and check3 are all set; any other combination shows LosePanel.
    /// </summary>
    void WinLosePanels()
    {
        //Ganar
        if(check1 && check2 && check3)
        {
            WinPanel.SetActive(true);
        }
        //Perder
        else
        {
            LosePanel.SetActive(true);
        }
    }

    public void Restart()
    {
        // Reloads by scene name, so the scene "Ajedrez" must be in the build.
        SceneManager.LoadScene("Ajedrez");
    }

    public void Exit()
    {
        // Application.Quit has no effect in the Unity Editor.
        Application.Quit();
    }
    void BajarRey()
    {

    }
}
