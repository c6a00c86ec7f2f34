using UnityEngine;

/// <summary>
/// A GUI texture whose alpha is set from outside, as GalleryMenu does to make it pulse.
/// </summary>
public class FastGUITextureC : MonoBehaviour {
	
	public void UpdateColors(float t){
		Color c = renderer.material.GetColor("_Color");
		c.a = t;
		renderer.material.SetColor("_Color", c);
	}
}
