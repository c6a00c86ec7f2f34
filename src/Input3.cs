using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Rebuilt each frame from mouse button 0; entries last only until the next Update.
/// </summary>
public class Input3 : MonoBehaviour
{
    /// <summary>
    /// Since touches only exist on Android, I've created a faux touches list (based off of mouse input)
    /// which allows us to use the touches system for both regular input and mouse input 
    /// </summary>
    public static List<sTouch> touches = new List<sTouch>();
	
    void Update()
    {
        touches.Clear();

        // One entry for the one pointer: Began on the press frame, Moved while held.
        if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
        {
            sTouch tmp = new sTouch();
            tmp.position = Input.mousePosition;
            tmp.phase = TouchPhase.Moved;
            touches.Add(tmp);
        }
        if (Input.GetMouseButtonDown(0))
        {
            sTouch tmp = new sTouch();
            tmp.position = Input.mousePosition;
            tmp.phase = TouchPhase.Began;
            touches.Add(tmp);
        }
		
        // A release frame yields only an Ended entry, since GetMouseButton is false then.
        if (Input.GetMouseButtonUp(0))
        {
            sTouch tmp = new sTouch();
            tmp.position = Input.mousePosition;
            tmp.phase = TouchPhase.Ended;
            touches.Add(tmp);
        }			
    }
	
	
	
    /// <summary>
    /// a struct of touch that was inspired by Android's touch framework
    /// </summary>
    [System.Serializable]
    public struct sTouch
    {
        public Vector3 position;
        public TouchPhase phase;
    }
	
	/// <summary>
	/// An index past the list end returns false instead of throwing.
	/// </summary>
	public static bool ButtonUp(int i)
	{
		if (i<touches.Count)
		{
			if (touches[i].phase == TouchPhase.Ended || touches[i].phase == TouchPhase.Canceled)
				return true;
		}
		return false;
	}

	public static bool ButtonDown(int i)
	{
		if (i<touches.Count)
		{
			if (touches[i].phase == TouchPhase.Began)
				return true;
		}
		return false;
	}

	public static bool Button(int i)
	{
		if (i<touches.Count)
		{
			if (touches[i].phase == TouchPhase.Moved || touches[i].phase == TouchPhase.Stationary)
				return true;
		}
		return false;
	}



}
