using UnityEngine;

/// <summary>
/// The player's save: which shop categories this version sells, and the money and counters,
/// kept in PlayerPrefs so they last between runs.
/// </summary>
public class SaveGame : MonoBehaviour {
	
	public static SaveGame instance;
	
	public int[] DemoKategorie; // indexes into Inventory.Kategorie offered in the shop
	public int[] DemoKategorieInactive; // shown in the shop, but disabled
	
	// Money a new player starts with.
	const int StartKapucha = 100;
	
	void Awake(){
		instance = this;
	}
	
	public static int MaxMail {
		get { return PlayerPrefs.GetInt("MaxMail", 0); }
		set { PlayerPrefs.SetInt("MaxMail", value); }
	}
	
	public static int SelectedBrushCategory {
		get { return PlayerPrefs.GetInt("SelectedBrushCategory", 0); }
		set { PlayerPrefs.SetInt("SelectedBrushCategory", value); }
	}
	
	public static int FarbyNo {
		get { return PlayerPrefs.GetInt("FarbyNo", 0); }
		set { PlayerPrefs.SetInt("FarbyNo", value); }
	}
	
	public static int OrnamentsNo {
		get { return PlayerPrefs.GetInt("OrnamentsNo", 0); }
		set { PlayerPrefs.SetInt("OrnamentsNo", value); }
	}
	
	public static int WzorkiNo {
		get { return PlayerPrefs.GetInt("WzorkiNo", 0); }
		set { PlayerPrefs.SetInt("WzorkiNo", value); }
	}
	
	public static int getKapucha(){
		return PlayerPrefs.GetInt("Kapucha", StartKapucha);
	}
	
	public static void setKapucha(int kapucha){
		PlayerPrefs.SetInt("Kapucha", kapucha);
	}
	
	public static int getSaveID(){
		return PlayerPrefs.GetInt("SaveID", 0);
	}
	
	/// <summary>
	/// The current save's folder, made when missing; it ends in a separator.
	/// </summary>
	public static string GetMasterPath(){
		string path = Application.persistentDataPath + "/Save" + getSaveID() + "/";
		System.IO.Directory.CreateDirectory(path);
		return path;
	}
}
