/*
 * Splash-scene script: scales the logo to the screen's orientation, sets quality from the
 * hardware, starts an analytics session and loads the Pottery scene after one second.
 */
using UnityEngine;
	
public class Loader : MonoBehaviour {
	

	public GUITexture logoIdRenderer;
	private bool m_bIsPortrait;
	
	public float scaleIPhone5 = 1;
	public float scaleIPhone = 1;
	public float scaleIPad = 1;
	public float scaleAndroid = 1;
	
	
	void Awake()
	{
		ResizeSplash();
		
		// Fewer than 2 cores or under 512 MB gets no anti-aliasing and 30 fps; otherwise 2x and 60
		// fps.
		if(SystemInfo.processorCount<2 || SystemInfo.systemMemorySize<512)
		{
			QualitySettings.antiAliasing = 0;
			Application.targetFrameRate = 30;
		}
		else
		{
			QualitySettings.antiAliasing = 2;
			Application.targetFrameRate = 60;
		}
	}
	
	void Start()
	{
	//Register your Target ID and Secret Key
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
		Invoke("_load", 1.0f);
	}
	
	void _load()
	{
		Application.LoadLevelAsync ("Pottery");  
	}
	
	
	void Update()
	{
		bool bIsPortrait = Screen.height > Screen.width;
		
		// Resizes only when the orientation flips, since ResizeSplash stores the new orientation.
		if(m_bIsPortrait != bIsPortrait)
			ResizeSplash();
	}
	
	
	
	void ResizeSplash()
	{
		m_bIsPortrait = Screen.height > Screen.width;
		
		float scaleMod = 0.5f;
		
		float portrait = (float)Screen.height / Screen.width;


		float scale = scaleAndroid; 
		scale *= scaleMod;
		
		Vector3 scaleVector = logoIdRenderer.transform.localScale;
		scaleVector.x = scale;
		
		// Example, scaleAndroid 1 on 1920x1080: scale 0.5, y 0.28125, swapped to (0.28125, 0.5),
		// halved in y to (0.28125, 0.25, 0).
		if(portrait <1.0f)
		{
			scaleVector.y = scaleVector.x * portrait;
			scaleVector = new Vector3(scaleVector.y , scaleVector.x, 0);
		}
		else
		{
			scaleVector.y = scaleVector.x / portrait;
		}
		
		scaleVector = Vector3.Scale(scaleVector , new Vector2(1, 0.5f));
		
		logoIdRenderer.transform.localScale = scaleVector;
	}
}
