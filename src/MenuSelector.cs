/*
 * Builds and tracks the entries of one on-screen list: each Add call makes a child object with a
 * Renderer, a TextMesh showing TextManager's string for the name (or the name itself when there is
 * none), and a MenuSelectorItem linked back to this selector. Entries flagged as shop entries pass
 * taps on to Inventory. A tapped entry calls Select, while Sold and DeleteItem call RemoveItem.
 * ClearSelector destroys every entry and drops the selection.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list of categories or items, one MenuSelectorItem object each, made under this object.
/// </summary>
public class MenuSelector : MonoBehaviour {
	
	/// <summary>
	/// Holds the live entries in display order; their count also sets where the next entry goes.
	/// </summary>
	List<MenuSelectorItem> items = new List<MenuSelectorItem>();
	MenuSelectorItem selection;
	
	public void ClearSelector(){
		// Destroys every entry's object before forgetting the list.
		foreach(MenuSelectorItem item in items)
			Destroy(item.gameObject);
		items.Clear();
		selection = null;
	}
	
	public void AddSelectorCategory(ShopCategory category, string name){
		AddItem(name, null, category, false, false);
	}
	
	public void AddShopSelectorCategory(Texture2D icon, ShopCategory category, string name, bool disabled){
		// A shop category shows its icon as the main texture of the new entry.
		AddItem(name, null, category, true, disabled).renderer.material.SetTexture("_MainTex", icon);
	}
	
	public void AddSelectorItem(Materialy material){
		AddItem(material.name, material, material.Kategoria, false, false);
	}
	
	public void AddShopSelectorItem(Materialy material, bool disabled){
		AddItem(material.name, material, material.Kategoria, true, disabled);
	}
	
	MenuSelectorItem AddItem(string name, Materialy material, ShopCategory category, bool shop, bool disabled){
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		// Entries stack down one unit apiece, the first at y 0 and the third at y -2; removing an
		// entry does not close up the others.
		go.transform.localPosition = new Vector3(0, -items.Count, 0);
		go.AddComponent<Renderer>();
		// Category names are string ids.
		go.AddComponent<TextMesh>().text = TextManager.GetStringByID(name) ?? name;
		MenuSelectorItem item = go.AddComponent<MenuSelectorItem>();
		item.selector = this;
		item.material = material;
		item.Category = category;
		item.shop = shop;
		item.permanent_disabled = disabled;
		items.Add(item);
		return item;
	}
	
	public void Select(MenuSelectorItem item){
		selection = item;
	}
	
	/// <summary>
	/// Only forgets the entry; destroying its object is left to the caller, as
	/// MenuSelectorItem.DeleteItem does.
	/// </summary>
	public void RemoveItem(MenuSelectorItem item){
		items.Remove(item);
		if(selection == item) selection = null;
	}
	
	public MenuSelectorItem getSelection(){
		return selection;
	}
	
	/// <summary>
	/// True when the item just taken off was the last one: none is left.
	/// </summary>
	public bool isLastItem(){
		return items.Count == 0;
	}
}
