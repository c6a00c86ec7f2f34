using UnityEngine;

/// <summary>
/// The potter's hand; touched while it rests on the pot.
/// </summary>
public class Hand : MonoBehaviour {
	public static Hand instance;
	public bool touched;
	
	void Awake(){
		instance = this;
	}
}
