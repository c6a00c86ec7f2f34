using UnityEngine;

public enum MenuState { GalleryControl, GalleryPhotoFrame }

public enum eMenuPages { }

public enum Buttons { ExitGallery, TakePhoto, TakePhoto2, SharePhoto, ChangeBackground, AcceptPhoto, DiscardPhoto }

/// <summary>
/// One page of the gallery's menu.
/// </summary>
public class MenuPage : MonoBehaviour {
	public MenuState IdentyfikatorMenu;
}
