/*
 * Runs the gallery scene as a singleton. It fades in, routes button presses by the current menu
 * state, and switches pages through fade animations. It captures the rendered model to a file, to
 * the device album or to a share call, and returns to the collection scene. A page switch takes
 * three steps: SwithTo starts the fade and notifies the active page, then the animation events
 * onWylotEnd and onWlotEnd move the GUI camera and make the target page active. Once an exit or
 * photo action sets zrobione, every later button press is dropped.
 */
using UnityEngine;
using System.Collections;
using AndroidStuff;

public class GalleryMenu : MonoBehaviour {
	
	//*************************************
	[HideInInspector] public eMenuPages selectedPage;
	// singleton
	public static GalleryMenu instance;
	public Material[] FadeMaterials; // screen state
	public float Fade;
	public MenuState menu_state;
	public MenuState next_menu_state; // for menu switching
	bool menu_is_being_switched = false;
	public MenuPage ControlPage;
	public MenuPage PhotoFramePage;
	public MenuPage AktywneMenu; // for menu alfa control
	MenuPage TargetMenu;
	public GameObject GUICameraHandler;
	public Camera GUICamera;
	
	public GameObject ExitButton;
	public GameObject PhotoAlbumButton;
	public GameObject PhotoShareButton;
	/// <summary>
	/// In this mode the exit button is hidden, and the Escape key is ignored too because Update
	/// checks that button.
	/// </summary>
	bool ObligatoryPhoto = false; // player can't exit without making photo
	
	public Camera PhotoShootCamera; // to render dzbanek and make bitmap
	public GameObject ThePhoto; // to change photo material
	public GalleryScreenFader FlashFade; // flash and fader effects
	public Camera MainCamera; // disabled after taking photo
	
	Button button;
	bool buttonPressed = false;
	bool wait = false;
	
	/// <summary>
	/// Read once in Awake; at step 5 the tutorial target pulses.
	/// </summary>
	int super_tutorial_step;
	
	public FastGUITextureC SuperTutorialTarget;
	
	IconGlueMaster[] GlueMasters;
	bool zrobione;

	//*************************************
	
	void Awake () {
		if(instance != null)
			Debug.Log("Error:  Already an instance of a manager.  Should only be one",this);
		instance = this;
		menu_is_being_switched = false;
		
		super_tutorial_step = PlayerPrefs.GetInt("SuperTutorialStep",0);
		
		// Collected so that MoveGUICamera can stop glue updates on every page except the target.
		GlueMasters = FindObjectsOfType(typeof(IconGlueMaster)) as IconGlueMaster[];
	}
	
	// Use this for initialization
	void Start () {
		Fade = 0;
		// Mode 0 requires a photo before the player can leave the gallery.
		if(PlayerPrefs.GetInt("Gallery Mode",0) == 0){
			ObligatoryPhoto = true;
			ExitButton.SetActiveRecursively(false);			
		}
		
		float dzbanki = 666;
		
		// dzbanki is fixed above 6, so the collection branch always shows share. Both buttons are
		// then hidden by the SetActive(false) below anyway.
		if(PlayerPrefs.GetInt("Gallery Mode",0) == 1){ // collection
			if(dzbanki >= 6){

				PhotoAlbumButton.SetActive(false);
				PhotoShareButton.SetActive(true);
			}else{
				PhotoAlbumButton.SetActive(true);
				PhotoShareButton.SetActive(false);
			}
		}else{ // shop
			PhotoAlbumButton.SetActive(false);
			PhotoShareButton.SetActiveRecursively(false);
		}
			
		PhotoShareButton.SetActive(false);	
		// Resets the mode, so a later visit starts in mode 0 unless the caller sets it again.
		PlayerPrefs.SetInt("Gallery Mode",0);
		
		next_menu_state = ControlPage.IdentyfikatorMenu;
		TargetMenu = ControlPage;
		animation.Play("Gallery Fade Out");
		MoveGUICamera(TargetMenu);
		// The screen stays black for 0.4 s and then fades from black.
		FlashFade.FadeOut(0.4f);
	}
	
	// Update is called once per frame
	void Update () {
		setFade(Fade);
		if(Input.GetKeyUp(KeyCode.Escape) && ExitButton.active){
			HandleButton(Buttons.ExitGallery);
		}
		if(super_tutorial_step == 5 && SuperTutorialTarget != null){
			// Sin(t*6)/2 + 0.5 swings between 0 and 1 with a period of 2π/6, about 1.05 s.
			SuperTutorialTarget.UpdateColors(Mathf.Sin(Time.time*6)/2 +0.5f);
		}
	}
	
	void waitOver(){
		wait = false;
	}
	
	public void HandleButton (Buttons button_id) {
		if(zrobione) return;
		// menu_state changes only in onWlotEnd, so presses during a switch still go to the old
		// page.
		switch(menu_state){
		case MenuState.GalleryControl:
			HandleControlPage(button_id);
			break;
		case MenuState.GalleryPhotoFrame:
			HandlePhotoFrame(button_id);
			break;
		}
	}
	
	void HandleControlPage ( Buttons button_id ) {
		if(button_id==Buttons.ExitGallery) {
			FlashFade.FadeIn(0);
			
			// This Invoke and GotoCollection's own wait add up, so the scene loads about 1 s after
			// the press.
			Invoke("GotoCollection",0.5f);
			zrobione = true;
		}
		
		if(button_id==Buttons.TakePhoto) {
			Sounds.instance.PhotoShot.Play();
			FlashFade.Flash();
			// The flash ends with GalleryScreenFader calling GotoCollection, so this shot leads
			// back to the collection.
			MakePhoto();
			MainCamera.enabled = false;
			zrobione = true;
		}
		
		if(button_id==Buttons.TakePhoto2) {
			Sounds.instance.PhotoShot.Play();
			FlashFade.Flash();
			saveToPhotoAlbum();
			MainCamera.enabled = false;
			zrobione = true;
		}
		
		if(button_id==Buttons.SharePhoto) {
			// Sharing does not set zrobione, so it can be repeated.
			StartCoroutine(sharePhoto());
		}
		
		if(button_id==Buttons.ChangeBackground) {
			Theme2.instance.nextTheme();
		}
	}
	
	void HandlePhotoFrame ( Buttons button_id ) {
		if(button_id==Buttons.AcceptPhoto) {
			FlashFade.FadeIn(0);
			GotoCollection();
		}
		if(button_id==Buttons.DiscardPhoto) {
			// A shot turns the main camera off, so going back has to turn it on again.
			SwithTo(ControlPage,false);
			MainCamera.enabled = true;
		}
	}
	
	public void GotoCollection(){
		// The next scene reads this flag to open in the collection.
		PlayerPrefs.SetInt("Start In Collection",1);
		Invoke("_GotoCollection",0.5f);
	}
	
	public void _GotoCollection(){
		Application.LoadLevel("Pottery");
	}
	
	public void SwithTo ( MenuPage next_menu, bool podmien ) {
		menu_is_being_switched = true;
		next_menu_state = next_menu.IdentyfikatorMenu;
		TargetMenu = next_menu;
		animation.Stop();
		animation.Play("Gallery Fade In");
		// onWylot tells the leaving page's scripts to animate out, and the fade animation's event
		// then calls onWylotEnd.
		AktywneMenu.BroadcastMessage("onWylot", SendMessageOptions.DontRequireReceiver);
	}

	/** reszta jako event  w animacji */
	public void onWylotEnd() {
		animation.Stop();
		animation.Play("Gallery Fade Out");
		MoveGUICamera(TargetMenu);
		AktywneMenu.BroadcastMessage("onWylotEnd", SendMessageOptions.DontRequireReceiver);
		TargetMenu.BroadcastMessage("onWlotStart", SendMessageOptions.DontRequireReceiver);
	}
	/** to sie dzieje drugie */
	public void onWlotEnd() {
		// The target becomes the active page, and menu_state changes, only at this point.
		AktywneMenu = TargetMenu;
		menu_is_being_switched = false;
		menu_state = AktywneMenu.IdentyfikatorMenu;
		AktywneMenu.BroadcastMessage("onWlotEnd", SendMessageOptions.DontRequireReceiver);
	}
	
	
	void MoveGUICamera(MenuPage target){
		if(Application.isPlaying){
			for(int i = 0; i!= GlueMasters.Length; i++){
				GlueMasters[i].UpdateMe = false;
			}
		}
		// The target page must carry an IconGlueMaster, or this line throws.
		target.GetComponent<IconGlueMaster>().UpdateMe = true;
		Vector3 v = GUICameraHandler.transform.position;
		// Only x and y follow the page; the handler keeps its depth.
		v.x = target.transform.position.x;
		v.y = target.transform.position.y;
		GUICameraHandler.transform.position = v;
	}
	
	//**********************
	
	public void setFade (float fade){
		Color color;
		// Changes only the alpha of each material's _Color and keeps its RGB; Update calls this
		// with Fade every frame.
		foreach(Material m in FadeMaterials){
			color = m.GetColor("_Color");
			color.a = fade;
			m.SetColor("_Color",color);
		}
	}
	
	//**********************
	
	void MakePhoto () {
		// A 256x256 target with a 24-bit depth buffer.
		RenderTexture temp_rt = RenderTexture.GetTemporary(256, 256, 24); 
		PhotoShootCamera.targetTexture = temp_rt;
		PhotoShootCamera.Render();
		// For example, a "Gallery Dzban ID" of 3 gives Dzban3.png; FileMode.Create overwrites an
		// earlier shot of the same model.
		string DzbanPath = "Dzban"+PlayerPrefs.GetInt("Gallery Dzban ID").ToString()+".png";
		
		// ReadPixels copies from the active render texture, so it is set just before the read and
		// cleared after it.
		RenderTexture.active = temp_rt;
		Texture2D photo = new Texture2D(temp_rt.width, temp_rt.height, TextureFormat.RGB24, false);
		photo.ReadPixels(new Rect(0,0,temp_rt.width, temp_rt.height), 0, 0);
		RenderTexture.active = null;

		PhotoShootCamera.targetTexture = null;
		
		// włącz zdjęcie
		ThePhoto.renderer.material.SetTexture("_MainTex", photo);
		
		
		RenderTexture.ReleaseTemporary(temp_rt);
		byte[] bytes = photo.EncodeToPNG();
		
		try{
			using(System.IO.FileStream file = new System.IO.FileStream(SaveGame.GetMasterPath()+DzbanPath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
				file.Write(bytes, 0, bytes.Length);
		}catch(System.Exception e){
			// Write errors are only printed, and the photo still shows on the frame.
			print("MakePhoto exception: "+e.Message);
		}
		
		bytes = null;

	}

	void saveToPhotoAlbum(){
		int PictureNr = PlayerPrefs.GetInt("PictureName", 1);
		
		string fileName = "Pottery " + PictureNr.ToString() + ".png";

		int h = 512;
		// Width follows the screen aspect; for example, a 1920x1080 screen gives 910 at height
		// 512.
		int w = (int)(h*((float)Screen.width/Screen.height));

		RenderTexture src = RenderTexture.GetTemporary(w, h, 24);
		PhotoShootCamera.targetTexture = src;
		PhotoShootCamera.Render();
		
		RenderTexture.active = src;
		Texture2D photolibrary = new Texture2D(src.width, src.height, TextureFormat.RGB24, false);
		photolibrary.ReadPixels(new Rect(0, 0, src.width, src.height), 0, 0);
		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary(src);
		
		byte[] png = photolibrary.EncodeToPNG();
		
		string imagePath = SaveGame.GetMasterPath();
		if(!System.IO.Directory.Exists(imagePath)) System.IO.Directory.CreateDirectory(imagePath);

		string pathToCreateAlbumDirectory = imagePath;
		imagePath = imagePath + "/" + fileName;

		// The counter in "PictureName" starts at 1 and advances once per saved image.
		PictureNr++;
		PlayerPrefs.SetInt("PictureName", PictureNr);

		using(System.IO.FileStream file = new System.IO.FileStream(imagePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
			file.Write(png, 0, png.Length);
		
		IDToolkitAndroid.addImageToAlbum(pathToCreateAlbumDirectory, fileName, "Pottery");
		
		// The local copy is deleted once the album call returns.
		System.IO.File.Delete(imagePath);
		EtceteraAndroid.showToast("Added to gallery.", true);
	}
	
	string shared_image_path = "";
	IEnumerator sharePhoto(){
		
		int PictureNr = PlayerPrefs.GetInt("PictureName", 1);
		string fileName = "Pottery " + PictureNr.ToString() + ".png";
		// The counter advances before rendering, so a failed write still uses up a number.
		PictureNr++;
		PlayerPrefs.SetInt("PictureName", PictureNr);

		int h = 720;
		int w = (int)(h*((float)Screen.width/Screen.height));
		
		RenderTexture src = RenderTexture.GetTemporary(w, h, 24);
		PhotoShootCamera.targetTexture = src;
		PhotoShootCamera.Render();
		
		RenderTexture.active = src;
		
		Texture2D photolibrary = new Texture2D(src.width, src.height, TextureFormat.RGB24, false);
		photolibrary.ReadPixels(new Rect(0, 0, src.width, src.height), 0, 0);

		byte[] png = photolibrary.EncodeToPNG();
		
		RenderTexture.active = null;
		RenderTexture.ReleaseTemporary(src);
		
		string imagePath = Application.persistentDataPath;
		
		// Kept so that _CleanShare can remove the file later.
		shared_image_path = imagePath + "/" + fileName;
		try{

			print("Save photo: "+ shared_image_path);
			using(System.IO.FileStream file = new System.IO.FileStream(shared_image_path, System.IO.FileMode.Create, System.IO.FileAccess.Write))
				file.Write(png, 0, png.Length);
		}catch(System.Exception e){
			print("sharePhoto exception: "+e.Message);
			yield break;
		}


		int frame = 0;
		int framesToWaitFor = 300;
		// Waits up to 300 frames, or 30 seconds' worth when targetFrameRate is above 15 (a rate of
		// 60 gives 1800 frames). The share call runs even if the wait runs out.
		if(Application.targetFrameRate > 15)
			framesToWaitFor = 30 * Application.targetFrameRate;
		while(!System.IO.File.Exists(shared_image_path) && frame<framesToWaitFor) {
			yield return null;
			frame++;
		}
		print(frame+" - "+framesToWaitFor);
		IDToolkitAndroid.shareImage(imagePath, fileName, "Pottery", "Let's Create! Pottery", "Let's Create! Pottery", "Look what I've designed with this cool app \"Let's Create! Pottery\" http://www.pottery-studio.example/products/lets-create-pottery");
	}

	void OnApplicationPause(bool pause){
		// On resume, for example after sharing, the shared file is deleted half a second later.
		if(!pause){
			Invoke("_CleanShare",0.5f);
		}
	}

	private void _CleanShare(){
		if (System.IO.File.Exists(shared_image_path)){
			print ("FILE DELETED!!");
			System.IO.File.Delete(shared_image_path);
		}

	}
}
