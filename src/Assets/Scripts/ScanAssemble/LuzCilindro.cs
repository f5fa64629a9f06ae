/*
 * Runs a lock of four numbered cylinders, each holding a position from 0 to 7 that wraps around.
 * Each Move_ handler turns a fixed group of cylinders one step together, some in opposite
 * directions. A pos of 1 picks one direction and any other value the reverse, and SetText then
 * writes all four positions to their labels. Update sets Open once every position is 0, starting
 * from 4, 2, 7 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuzCilindro : MonoBehaviour
{
	public Image Cylinder_0, Cylinder_1, Cylinder_2, Cylinder_3;

	Animator Anim_Cylinder_0, Anim_Cylinder_1, Anim_Cylinder_2, Anim_Cylinder_3;

	//0-7
	private int Pos_0=4, Pos_1=2, Pos_2 = 7, Pos_3 = 1;

	bool Open;

    // Start is called before the first frame update
    void Start()
    {
        Anim_Cylinder_0 = Cylinder_0.GetComponent<Animator>();
        Anim_Cylinder_1 = Cylinder_1.GetComponent<Animator>();
        Anim_Cylinder_2 = Cylinder_2.GetComponent<Animator>();
        Anim_Cylinder_3 = Cylinder_3.GetComponent<Animator>();

		SetText();
	}

	private void Update()
	{
		// Open is never set back to false here.
		if(Pos_0==0 && Pos_1==0 && Pos_2==0 && Pos_3==0)
		{
			Open=true;
		}
	}

	//Mueve los cilindros asociados al primero dos
	public void Move_0(int pos)
	{
		if(pos==1)
		{
			// Example from the start: pos 1 takes Pos_0 from 4 to 5 and Pos_1 from 2 to 3.
			Max(ref Pos_0);
			Max(ref Pos_1);
		}
		else
		{
			Min(ref Pos_0);
			Min(ref Pos_1);
		}
		
		SetText();
	}

	//1 + 2 + 0
	public void Move_1(int pos)
	{
		if (pos == 1)
		{
			Max(ref Pos_1);
			Min(ref Pos_2);
			Min(ref Pos_0);
		}
		else
		{
			Min(ref Pos_1);
			Max(ref Pos_2);
			Max(ref Pos_0);
		}

		SetText();
	}

	//Todos
	public void Move_2(int pos)
	{
		if(pos==1)
		{
			Max(ref Pos_1);
			Max(ref Pos_2);
			Max(ref Pos_3);
		}
		else
		{
			Min(ref Pos_1);
			Min(ref Pos_2);
			Min(ref Pos_3);
		}

		SetText();
	}

	// 3 + 2
	public void Move_3(int pos)
	{
		if(pos==1)
		{
			Max(ref Pos_3);
			Min(ref Pos_2);
		}
		else
		{
			Min(ref Pos_3);
			Max(ref Pos_2);
		}

		SetText();
	}

	/// <summary>
	/// Steps down one, wrapping 0 to 7; Max steps up one, wrapping 7 to 0.
	/// </summary>
	void Min(ref int pos)
	{
		if(pos==0)
		{
			pos = 7;
		}
		else
		{
			pos -= 1;
		}
	}

	void Max(ref int pos)
	{
		if (pos == 7)
		{
			pos = 0;
		}
		else
		{
			pos += 1;
		}
	}

	void SetText()
	{
		Cylinder_0.GetComponentInChildren<Text>().text = Pos_0.ToString();
		Cylinder_1.GetComponentInChildren<Text>().text = Pos_1.ToString();
		Cylinder_2.GetComponentInChildren<Text>().text = Pos_2.ToString();
		Cylinder_3.GetComponentInChildren<Text>().text = Pos_3.ToString();
	}

}
