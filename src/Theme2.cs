/*
 * Dresses the photo room's four walls and ground in one of seven texture sets loaded from
 * Resources, starting at index 6 and cycling on nextTheme. The static instance lets the gallery
 * menu reach it, and a PlayerPrefs entry decides whether the background button shows.
 */
using UnityEngine;

public class Theme2 : MonoBehaviour {
    public GameObject backgroundButton;
	public string bkg_cottage_preview_name;
	public string bkg_cottage_preview_blue_name;
	public string bkg_cottage_preview_ground_name;
	public string bkg_gallery_preview_name;
	public string bkg_gallery_preview_blue_name;
	public string bkg_gallery_preview_ground_name;
	public string bkg_hall_preview_name;
	public string bkg_hall_preview_blue_name;
	public string bkg_hall_preview_ground_name;
	public string bkg_hangings_preview_name;
	public string bkg_hangings_preview_blue_name;
	public string bkg_hangings_preview_ground_name;
	public string bkg_japan_preview_name;
	public string bkg_japan_preview_blue_name;
	public string bkg_japan_preview_ground_name;
	public string bkg_neandertal_preview_name;
	public string bkg_neandertal_preview_blue_name;
	public string bkg_neandertal_preview_ground_name;
	public string bkg_preview_name;
	public string bkg_preview_blue_name;
	public string bkg_preview_ground_name;
	/// <summary>
	/// Walls 1 and 3 take each set's blue variant, and walls 2 and 4 take the plain one.
	/// </summary>
	public GameObject wall1;
	public GameObject wall2;
	public GameObject wall3;
	public GameObject wall4;
	public GameObject ground;
	
	/// <summary>
	/// Indices 0–5 pick specific sets; 6, and any other value, fall to the default set.
	/// </summary>
	int currentTheme = 6;
	
	public static Theme2 instance;
	
	void Awake(){
		// Awake textures the walls before any Start runs, so the first view already shows the
		// default set.
		instance = this;
		setWallTextures(currentTheme);
		// The background button shows only when this stored value is above zero.
		if(PlayerPrefs.GetInt("pl.lorlarix.pottery.themes", 0) > 0){
            backgroundButton.SetActiveRecursively(true);
		}else{
			backgroundButton.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Lets the theme be cycled from the component's context menu in the editor.
	/// </summary>
	[ContextMenu("nextTheme")]
	public void nextTheme(){
		// Wraps 6 back to 0, so seven calls return to the starting set.
		currentTheme = (currentTheme + 1) % 7;
		setWallTextures(currentTheme);
	}
	
	Texture2D LoadResource(string name){
		// Looks under "_photothemes/"; a missing asset, or one that is not a Texture2D, gives
		// null.
		return Resources.Load("_photothemes/"+name) as Texture2D;
	}
	
	public void setWallTextures(int aTheme){
		
		// Runs before the new textures are assigned, so the set being replaced is still referenced
		// by the wall materials at this point.
		Resources.UnloadUnusedAssets();
		
		switch(aTheme){
		case 0:
			// renderer.material gives each wall its own material instance, so these assignments
			// leave other objects that shared the material unchanged.
			wall1.renderer.material.SetTexture("_MainTex", LoadResource(bkg_cottage_preview_blue_name));
			wall2.renderer.material.SetTexture("_MainTex", LoadResource(bkg_cottage_preview_name));
			wall3.renderer.material.SetTexture("_MainTex", LoadResource(bkg_cottage_preview_blue_name));
			wall4.renderer.material.SetTexture("_MainTex", LoadResource(bkg_cottage_preview_name));
			ground.renderer.material.SetTexture("_MainTex", LoadResource(bkg_cottage_preview_ground_name));
			break;
		// Index 1 follows the same wall layout with the gallery set.
		case 1:
			wall1.renderer.material.SetTexture("_MainTex", LoadResource(bkg_gallery_preview_blue_name));
			wall2.renderer.material.SetTexture("_MainTex", LoadResource(bkg_gallery_preview_name));
			wall3.renderer.material.SetTexture("_MainTex", LoadResource(bkg_gallery_preview_blue_name));
			wall4.renderer.material.SetTexture("_MainTex", LoadResource(bkg_gallery_preview_name));
			ground.renderer.material.SetTexture("_MainTex", LoadResource(bkg_gallery_preview_ground_name));
			break;
		// Index 2 follows the same wall layout with the hall set.
		case 2:
			wall1.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hall_preview_blue_name));
			wall2.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hall_preview_name));
			wall3.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hall_preview_blue_name));
			wall4.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hall_preview_name));
			ground.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hall_preview_ground_name));
			break;
		// Index 3 follows the same wall layout with the hangings set.
		case 3:
			wall1.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hangings_preview_blue_name));
			wall2.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hangings_preview_name));
			wall3.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hangings_preview_blue_name));
			wall4.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hangings_preview_name));
			ground.renderer.material.SetTexture("_MainTex", LoadResource(bkg_hangings_preview_ground_name));
			break;
		// Index 4 follows the same wall layout with the japan set.
		case 4:
			wall1.renderer.material.SetTexture("_MainTex", LoadResource(bkg_japan_preview_blue_name));
			wall2.renderer.material.SetTexture("_MainTex", LoadResource(bkg_japan_preview_name));
			wall3.renderer.material.SetTexture("_MainTex", LoadResource(bkg_japan_preview_blue_name));
			wall4.renderer.material.SetTexture("_MainTex", LoadResource(bkg_japan_preview_name));
			ground.renderer.material.SetTexture("_MainTex", LoadResource(bkg_japan_preview_ground_name));
			break;
		// Index 5 follows the same wall layout with the neandertal set.
		case 5:
			wall1.renderer.material.SetTexture("_MainTex", LoadResource(bkg_neandertal_preview_blue_name));
			wall2.renderer.material.SetTexture("_MainTex", LoadResource(bkg_neandertal_preview_name));
			wall3.renderer.material.SetTexture("_MainTex", LoadResource(bkg_neandertal_preview_blue_name));
			wall4.renderer.material.SetTexture("_MainTex", LoadResource(bkg_neandertal_preview_name));
			ground.renderer.material.SetTexture("_MainTex", LoadResource(bkg_neandertal_preview_ground_name));
			break;
		// Reached by 6, the starting value, and by any index outside 0–5 passed to setWallTextures
		// directly.
		default:
			wall1.renderer.material.SetTexture("_MainTex", LoadResource(bkg_preview_blue_name));
			wall2.renderer.material.SetTexture("_MainTex", LoadResource(bkg_preview_name));
			wall3.renderer.material.SetTexture("_MainTex", LoadResource(bkg_preview_blue_name));
			wall4.renderer.material.SetTexture("_MainTex", LoadResource(bkg_preview_name));
			ground.renderer.material.SetTexture("_MainTex", LoadResource(bkg_preview_ground_name));
			break;
		}
	}
}
