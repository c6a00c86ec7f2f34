using UnityEngine;

/// <summary>
/// Marks a menu page whose icons follow the GUI camera; only the shown page's is updated.
/// </summary>
public class IconGlueMaster : MonoBehaviour {
	public bool UpdateMe;
}
