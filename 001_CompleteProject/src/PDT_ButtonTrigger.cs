/*
 * Sets one of four direction flags on the game controller while the mouse is held on this object,
 * and clears all four when the mouse is released. Once set, a flag stays true while the button is
 * held, even if the pointer leaves the object.
 */
using UnityEngine;

public class PDT_ButtonTrigger : MonoBehaviour 
{
	public PDT_GameController gc;

	/// <summary>
	/// 1 to 4 select top, bottom, left and right; any other value sets nothing.
	/// </summary>
	public int butno = 1;
	
	RaycastHit hit;
	Ray ray;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if (Input.GetMouseButton(0))
		{
			hit = new RaycastHit();
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);

			if (Physics.Raycast(ray, out hit)) 
			{
				if (hit.collider.transform.gameObject == gameObject) 
				{
					switch (butno)
					{
						case 1:
							gc.b_top = true;
							break;
						case 2:
							gc.b_bot = true;
							break;
						case 3:
							gc.b_left = true;
							break;
						case 4:
							gc.b_right = true;
							break;
					}
				}	
			}
		} 
		else 
		{
			// Every trigger clears all four flags, not just its own.
			gc.b_top = false;
			gc.b_bot = false;
			gc.b_left = false;
			gc.b_right = false;
		}
	}
}
