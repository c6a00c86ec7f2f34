/*
 * Keeps the shop's buy button and money label in step with the saved currency by polling every few
 * frames. Awake keeps the label's first text as a format template, and OpenShop hands this page's
 * two selectors to the shared inventory before the inventory fills its categories.
 */
using UnityEngine;

public class ControlTouchPage : MonoBehaviour {
	
	public MenuSelector SelektorKategori;
	public MenuSelector SelektorItemsow;
	public GameObject BuyButton;
	public TextMesh Money;
	private string orginal_money_text;
	private int updater;

	private float kapucha;
	
	void Awake(){
		orginal_money_text = Money.text;
		updater = 5;
	}
	
	// Use this for initialization
	void Start () {
		kapucha = SaveGame.getKapucha();
	}
	
	
	// Update is called once per frame
	void Update () {
		// The first refresh runs on the fifth frame, and later refreshes run every second frame.
		updater--;
		if(updater <= 0){
			updater = 2;
			MenuSelectorItem item_to_buy = Inventory.instance.getItemToBuy();
			if(item_to_buy == null){
				BuyButton.SetActiveRecursively(false);
			}else{
				// The button shows only when an item is picked and its price fits the saved
				// amount.
				if(item_to_buy.getZnaczek().Cena <= SaveGame.getKapucha()){ 
					BuyButton.SetActiveRecursively(true);
				}else{
					BuyButton.SetActiveRecursively(false);
				}
			}
			// Each refresh moves the shown amount 20% of the way to the saved amount. For example,
			// going from 100 toward 200 shows 120, then 136, and snaps to the target once it is
			// within 1.
			kapucha = Mathf.Lerp(kapucha,SaveGame.getKapucha(),0.2f);
			if(Mathf.Abs(kapucha-SaveGame.getKapucha())<1)
				kapucha = SaveGame.getKapucha();
			Money.text = string.Format(orginal_money_text, (int)kapucha);
		}
	}
	
	void OpenShop(){
		Inventory.instance.SetSelectors(SelektorKategori, SelektorItemsow);
		Inventory.instance.ShopFillCategorySelector();
	}
}
