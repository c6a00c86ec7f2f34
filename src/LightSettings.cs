/*
 * Sets the intensity of the Light on this GameObject once at start, if one is attached.
 */
using UnityEngine;

public class LightSettings : MonoBehaviour
{
	public float intensity = 1.15f;
	
	void Start ()
	{
		Light l = (Light)GetComponent( typeof( Light) );
		if (l)
		{
			l.intensity = intensity;
		}
		
	}
}
