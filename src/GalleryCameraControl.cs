/*
 * Orbits a camera rig around the scene. Mouse or one-finger drags add to a spin velocity that
 * decays every frame, and the pitch stays between MinYAngle and MaxYAngle. A two-finger pinch sets
 * a 0–1 zoom that places the child camera between DistanceMin and DistanceMax.
 */
using UnityEngine;

public class GalleryCameraControl : MonoBehaviour {
	
	public float MinYAngle = 10;
	public float MaxYAngle = 30;
	
	// Distance changes
	public float DistanceMin = 5.0f;
	public float DistanceMax = 15.0f;
	public float DistanceChangeSpeed = 3;

	float zoom = 1.0f;

	float touch_distance;
	bool mouse_pressed;
	Vector3 prev_mouse_point;
	public Vector3 CamRotation;
	[HideInInspector]public Vector3 CamRotationDelta;
	float distance;
	float distance_target;
	public GameObject TheCamera;
	private bool twoTouches;
	
	public Vector3 mouse_delta;
	
	void Start() {
		distance = TheCamera.transform.localPosition.z;
		distance_target = -DistanceMax;
		
		// Starts at a random view with a spin whose yaw speed is between 2 and 5 degrees per
		// frame, in a random direction.
		CamRotation.x = Random.Range(MaxYAngle/2, MaxYAngle);
		CamRotation.y = Random.Range(0f,360f);
		
		CamRotationDelta.x = 1;
		CamRotationDelta.y = Random.Range(2f,5f) * Mathf.Sign(Random.Range(-1f,1f));
	}
	
	void Update() {
		
		// Mouse drag control
		
		if(!twoTouches){
			if(Input.GetMouseButtonDown(0)){
				prev_mouse_point = Input.mousePosition;
				mouse_pressed = true;
			}
			if(Input.GetMouseButton(0) && mouse_pressed){
				mouse_delta = Input.mousePosition - prev_mouse_point;
				prev_mouse_point = Input.mousePosition;
			} else {
				// With the button up, the last drag delta is kept only while Hand.instance reports
				// touched.
				if(!Hand.instance.touched)	mouse_delta = Vector3.zero;
			}
			if(Input.GetMouseButtonUp(0)){
				mouse_pressed = false;
			}
		}

		// Each drag pixel adds 0.01 degree per frame to the spin, and the Lerp below keeps 95% of
		// the spin each frame.
		CamRotationDelta.x += -mouse_delta.y * 0.01f;
		CamRotationDelta.y +=  mouse_delta.x * 0.01f;
		CamRotation += CamRotationDelta;
		CamRotation.x = Mathf.Clamp(CamRotation.x, MinYAngle, MaxYAngle);
		// Control repositioning
		CamRotationDelta = Vector3.Lerp (CamRotationDelta, Vector3.zero, 0.05f);
		// Rotation is rebuilt from identity every frame, so CamRotation holds absolute Euler
		// angles.
		transform.localRotation = Quaternion.identity;
		transform.Rotate(CamRotation);

		// Soft position transition
		if(twoTouches){
			if(Input.touchCount==2){
				float dist = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
				// Spreading the fingers lowers zoom; each frame applies only 3% of 0.12 per pixel
				// of change.
				zoom = Mathf.Lerp(zoom, zoom-(dist-touch_distance)*0.12f,0.03f);

				touch_distance = dist;
			}
		}


		// This check runs after the pinch block, so the first frame of a new pinch only records
		// the baseline distance.
		if(Input.touchCount == 2 && !twoTouches){
			twoTouches = true;
			touch_distance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
		}
		if(Input.touchCount != 2 && twoTouches){
			twoTouches = false;
		}

		zoom = Mathf.Clamp01(zoom);


		// Zoom 0 puts the camera at -DistanceMin and zoom 1 at -DistanceMax; with the defaults,
		// 0.5 gives -10.
		distance = Mathf.Lerp(-DistanceMin, -DistanceMax, zoom);

		Vector3 V = TheCamera.transform.localPosition;
		V.z = distance;
		TheCamera.transform.localPosition = V;
	}
}
