using UnityEngine;

/// <summary>
/// One entry of a MenuSelector: a category, or an item with its Materialy.
/// </summary>
public class MenuSelectorItem : MonoBehaviour {
	public ShopCategory Category;
	public bool permanent_disabled;
	public Materialy material;
	[HideInInspector]public MenuSelector selector;
	[HideInInspector]public bool shop;
	
	public Materialy getZnaczek(){
		return material;
	}
	
	void OnMouseUpAsButton(){
		selector.Select(this);
		if(!shop) return;
		if(material == null)
			Inventory.instance.SelectCategory(this);
		else if(!permanent_disabled)
			Inventory.instance.SetItemToBuy(this);
	}
	
	/// <summary>
	/// Pays the price, stores the item as bought and takes it off the list.
	/// </summary>
	public void Sold(){
		SaveGame.setKapucha(SaveGame.getKapucha() - material.Cena);
		PlayerPrefs.SetInt("ItemKupiony" + material.id, 1);
		material.Kupiony = true;
		DeleteItem();
	}
	
	public void DeleteItem(){
		selector.RemoveItem(this);
		Destroy(gameObject);
	}
}
