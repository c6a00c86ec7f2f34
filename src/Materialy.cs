using UnityEngine;

public enum ShopCategory { Dummy = 0, Farby, Ornaments, Glinki, All = 18 }

/// <summary>
/// One shop item: a colour, ornament, clay or brush.
/// </summary>
public class Materialy : MonoBehaviour {
	public int id;
	public int Cena; // price; 0 is free
	public bool Kupiony; // bought
	public ShopCategory Kategoria; // copied from its group by Inventory.Start
	public bool Unlocked = true;
	
	/// <summary>
	/// A locked item is unlocked when PlayerPrefs holds 1 under this object's name.
	/// </summary>
	public bool isUnlocked(){
		if(!Unlocked)
		if(PlayerPrefs.GetInt(name,0) == 1) Unlocked = true;
		
		return Unlocked;
	}
}
