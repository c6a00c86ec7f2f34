using UnityEngine;

/// <summary>
/// Placeholder for the photo frame page. It receives onWlotEnd broadcasts but does nothing.
/// </summary>
public class PhotoShootFrame : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// Run PhotoShoot
	void RunPhotoShoot () {
	}
	
	// Called by event
	void onWlotEnd () {
	}
}
