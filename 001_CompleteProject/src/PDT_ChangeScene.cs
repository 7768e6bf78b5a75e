/*
 * Loads SceneName when this object is clicked or when KeyboardKEY is pressed.
 */
using UnityEngine;

public class PDT_ChangeScene : MonoBehaviour 
{
	public string KeyboardKEY = "";
	public string SceneName = "";
	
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
					Application.LoadLevel(SceneName);
				}
			}
		}
		
		// An empty key turns off the keyboard path.
		if (KeyboardKEY != "" && Input.GetKeyDown(KeyboardKEY)) 
		{
			Application.LoadLevel(SceneName);
		}
	}
}
