/*
 * Scrolls a material's texture offset by uvAnimationRate per second.
 */
using UnityEngine;

public class ScrollingUVs_Layers : MonoBehaviour {
	
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	
	Vector2 uvOffset = Vector2.zero;
	
	void LateUpdate() 
	{
		// The offset keeps growing while the renderer is disabled.
		uvOffset += ( uvAnimationRate * Time.deltaTime );
		
		if (GetComponent<Renderer>().enabled) {
			// Writing to sharedMaterial moves the texture on every renderer that uses this
			// material.
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset( textureName, uvOffset );
		}
	}
}
