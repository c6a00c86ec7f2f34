using UnityEngine;

/// <summary>
/// The scene's sound effects.
/// </summary>
public class Sounds : MonoBehaviour {
	public static Sounds instance;
	public AudioSource PhotoShot;
	
	void Awake(){
		instance = this;
	}
}
