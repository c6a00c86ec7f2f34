/*
 * Drives a full-screen quad's color for fade-out, fade-in and camera-flash effects. After an
 * optional delay in seconds, it steps the blend by a fixed amount each frame.
 */
using UnityEngine;

public class GalleryScreenFader : MonoBehaviour {
	
	public enum eFadeState { none, FadeIn, FadeOut, Flash };
	eFadeState state;
	float fade;
	float fade_dir;
	Color c_start;
	Color c_end;
	float delay;
	
	void Start () {
		state = eFadeState.none;
		renderer.enabled = false;
	}
	
	void Update () {
		// During the delay the quad already shows c_start.
		if(delay>0) {
			delay -= Time.deltaTime;
			return;
		}
		if(state!=eFadeState.none) {
			renderer.material.SetColor("_Color",Color.Lerp(c_start,c_end,fade));
			// Steps per frame rather than per second: FadeOut at 0.03 takes about 34 frames,
			// FadeIn at 0.2 about 6, and Flash at 0.05 about 21.
			fade += fade_dir;
			if(fade>1){
				// Fade-out hides the quad, fade-in leaves the black quad showing, and a flash goes
				// from white to black and then returns to the collection.
				if(state==eFadeState.FadeOut) {
					renderer.enabled = false;
				}
				if(state==eFadeState.Flash) {
					DelayedGotoCollection();
				}
				state=eFadeState.none;				
			}
		}
	}
	
	void DelayedGotoCollection() {
		GalleryMenu.instance.GotoCollection();
	}
	
	public void FadeOut ( float _delay ) {
		c_start = Color.black;
		c_start.a = 1;
		c_end = Color.black;
		c_end.a = 0;
		fade = 0;
		fade_dir = 0.03f;
		state = eFadeState.FadeOut;
		renderer.material.SetColor("_Color",c_start);
		renderer.enabled = true;
		delay = _delay;
	}
	
	public void FadeIn ( float _delay ) {
		c_start = Color.black;
		c_start.a = 0;
		c_end = Color.black;
		c_end.a = 1;
		fade = 0;
		fade_dir = 0.2f;
		state = eFadeState.FadeIn;
		renderer.material.SetColor("_Color",c_start);
		renderer.enabled = true;
		delay = _delay;
	}
	
	public void Flash ( ) {
		c_start = Color.white;
		c_start.a = 1;
		c_end = Color.black;
		c_end.a = 1;
		fade = 0;
		fade_dir = 0.05f;
		state = eFadeState.Flash;
		renderer.material.SetColor("_Color",c_start);
		renderer.enabled = true;
		delay = 0;
	}
}
