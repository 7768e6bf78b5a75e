/*
 * Scrolls a texture offset on the shared material, so every renderer using that material moves
 * together.
 */
using UnityEngine;

public class PDT_ScrollingUVs : MonoBehaviour 
{
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public string textureName = "_Distort";
	private Vector2 uvOffset = Vector2.zero;
		
	void LateUpdate() 
	{
		// The offset grows even while the renderer is disabled. At a rate of (1,0) and 60 fps it
		// adds about 0.0167 per frame.
		uvOffset += (uvAnimationRate * Time.deltaTime);
		if(GetComponent<Renderer>().enabled) 
		{
		  GetComponent<Renderer>().sharedMaterial.SetTextureOffset (textureName, uvOffset);
		}
	}
}
