using UnityEngine;

/// <summary>
/// An on-screen button of the gallery: a tap hands its id to GalleryMenu.
/// </summary>
public class Button : MonoBehaviour {
	public Buttons ButtonID;
	
	void OnMouseUpAsButton(){
		GalleryMenu.instance.HandleButton(ButtonID);
	}
}
