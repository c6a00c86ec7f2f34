/*
 * Starts the Pottery scene and checks the inventory through the names the host lists under the
 * Categories and Items selectors, through PlayerPrefs and SaveGame counters, and through direct
 * calls for painting lists, id lookups and mails. Shop tests open the shop by message and buy with
 * a message to Inventory. The painting test wires the selectors itself and calls the fill methods
 * in turn.
 */
using UnityEngine;
using Xunit;

public class PotteryTests : GameTest
{
	Inventory inventory;

	void OpenShop()
	{
		Host.Start("Pottery");
		inventory = Inventory.instance;
		// The 0.1 s of frames lets the scene's Start and Update run before ShopPage receives
		// OpenShop.
		Do("wait 0.1; send ShopPage OpenShop");
	}

	[Fact]
	public void ShopListsCategoriesSellsAnItemAndEasesTheMoney()
	{
		OpenShop();
		Assert.Equal(new[] { "ID_CAT_COLORS", "ID_CAT_ORNAMENTS", "ID_CAT_CLAYS", "ID_CAT_BRUSHES_DOTS", "ID_CAT_BRUSHES_LEAVES" }, Listed("Categories"));
		// The leaves category is still listed but is marked permanently disabled.
		Assert.True(Find<MenuSelectorItem>("ID_CAT_BRUSHES_LEAVES").permanent_disabled);
		Do("click ID_CAT_ORNAMENTS");
		Assert.Equal(new[] { "Ornament_Waves", "Ornament_Gold" }, Listed("Items"));
		Do("click Ornament_Waves; wait 0.1");
		Assert.True(GameObject.Find("BuyButton"));

		// The purchase leaves 60 coins, stores ItemKupiony11 = 1 and removes Ornament_Waves from
		// the list. The money text must still differ from "Money: 60" just after the purchase and
		// match it a second later, so the shown amount eases toward the new value.
		Do("send Inventory BuySelectedItem; wait 0.05");
		Assert.Equal(60, SaveGame.getKapucha());
		Assert.Equal(1, PlayerPrefs.GetInt("ItemKupiony11"));
		Assert.True(inventory.getInventoryItemByID(11).Kupiony);
		Assert.Equal(1, SaveGame.OrnamentsNo);
		Assert.Equal(new[] { "Ornament_Gold" }, Listed("Items"));
		Assert.NotEqual("Money: 60", Find<TextMesh>("Money").text);
		Do("wait 1");
		Assert.Equal("Money: 60", Find<TextMesh>("Money").text);

		// Clays had one item for sale: selling it drops the category.
		Do("click ID_CAT_CLAYS; click Clay_White; send Inventory BuySelectedItem");
		Assert.Equal(1, SaveGame.WzorkiNo);
		Assert.DoesNotContain("ID_CAT_CLAYS", Listed("Categories"));
	}

	[Fact]
	public void ShopSellsOnlyWhatIsUnlockedUnboughtAffordableAndEnabled()
	{
		OpenShop();
		Do("click ID_CAT_COLORS");
		// Color_Gold appears only after its PlayerPrefs key is set to 1, and bought Color_Blue
		// disappears on relisting.
		Assert.Equal(new[] { "brush_#Color_01", "Color_Blue" }, Listed("Items"));
		Do("click Color_Blue; send Inventory BuySelectedItem; click ID_CAT_COLORS");
		Assert.Equal(new[] { "brush_#Color_01" }, Listed("Items"));
		PlayerPrefs.SetInt("Color_Gold", 1);
		Do("click ID_CAT_COLORS");
		Assert.Equal(new[] { "brush_#Color_01", "Color_Gold" }, Listed("Items"));

		// Gold is selected, yet no BuyButton shows. Brush_Flowers sits in the disabled leaves
		// category, so clicking it selects nothing at all.
		Do("click Color_Gold; wait 0.1");
		Assert.NotNull(inventory.getItemToBuy());
		Assert.Null(GameObject.Find("BuyButton"));

		Do("click ID_CAT_BRUSHES_LEAVES; click Brush_Flowers; wait 0.1");
		Assert.Null(inventory.getItemToBuy());
		Assert.Null(GameObject.Find("BuyButton"));
	}

	[Fact]
	public void PaintingListsShowOwnedCategoriesAndItems()
	{
		Host.Start("Pottery");
		// The purchase key is set after the scene starts but before the fill, which is what makes
		// ItemKupiony31 count as owned. The painting list also adds ID_CAT_BASIC first.
		PlayerPrefs.SetInt("ItemKupiony31", 1);
		inventory = Inventory.instance;
		inventory.SetSelectors(Find<MenuSelector>("Categories"), Find<MenuSelector>("Items"));
		inventory.PaintingFillCategorySelector();
		Assert.Equal(new[] { "ID_CAT_BASIC", "ID_CAT_COLORS", "ID_CAT_ORNAMENTS", "ID_CAT_CLAYS", "ID_CAT_BRUSHES_DOTS", "ID_CAT_BRUSHES_LEAVES" }, Listed("Categories"));

		inventory.FillWzorkiSelector();
		// Filling without a chosen family sets SelectedBrushCategory to 18 and lists one item per
		// category. Setting it to 4 narrows the list to the basic and dot brushes.
		Assert.Equal(18, SaveGame.SelectedBrushCategory);
		Assert.Equal(new[] { "Brush_Basic", "Color_White", "Ornament_Stripes", "Clay_Red", "Brush_Dots", "Brush_Stars", "Brush_Leaves" }, Listed("Items"));
		SaveGame.SelectedBrushCategory = 4;
		inventory.FillWzorkiSelector();
		Assert.Equal(new[] { "Brush_Basic", "Brush_Dots", "Brush_Stars" }, Listed("Items"));

		inventory.FillColorsSelector();
		Assert.Equal("Colours", Find<TextMesh>("ID_GUI_COLORS").text);
		Assert.Equal(new[] { "Color_White" }, Listed("Items"));
		inventory.FillOrnamentsSelector();
		Assert.Equal(new[] { "ID_GUI_ORNAM_2" }, Listed("Categories"));
		Assert.Equal(new[] { "Ornament_Stripes" }, Listed("Items"));
		inventory.FillGlinkiSelector();
		Assert.Equal(new[] { "Clay_Red" }, Listed("Items"));
	}

	[Fact]
	public void ItemsAreLookedUpById()
	{
		Host.Start("Pottery");
		Do("wait 0.05");
		inventory = Inventory.instance;
		// An unknown id such as 99 gives a null item, but its family falls back to
		// ShopCategory.Farby.
		Assert.Equal("Clay_White", inventory.getInventoryItemByID(21).name);
		Assert.Null(inventory.getInventoryItemByID(99));
		Assert.Equal(ShopCategory.Glinki, inventory.getInventoryItemByID(21).Kategoria);
		Assert.Equal((ShopCategory)4, inventory.getWzorekFamilyByID(31));
		Assert.Equal(ShopCategory.Farby, inventory.getWzorekFamilyByID(99));
	}

	[Fact]
	public void MailsGiveTheirTextsRepliesAndJug()
	{
		Host.Start("Pottery");
		Do("wait 0.05");
		Email mail = Inventory.instance.getMail(0);
		Assert.Equal("Anna, the baker", mail.getFrom());
		Assert.Equal("A jug for milk", mail.getTopic());
		// The body keeps its leading newline and three-space indents, so the text is compared
		// exactly.
		Assert.Equal("\nGood morning!\n   I need a white jug for the milk I sell.\n   I will pay 50 coins for it.\n", mail.getTresc());
		Assert.Equal("Thank you! Here are your 50 coins.", mail.getOdpowiedz());
		Assert.Equal("That is not what I asked for.", mail.getOdpowiedzNegatywna());
		mail.SaveIt();
		// Trim drops whitespace that SaveIt leaves around "placeholder jug 1" in the saved string.
		Assert.Equal("placeholder jug 1", PlayerPrefs.GetString("mail_save").Trim());

		Email locked = Inventory.instance.getMail(2);
		Assert.False(locked.isUnlocked());
		PlayerPrefs.SetInt("Mail3", 1);
		Assert.True(locked.isUnlocked());
		locked.reset();
		Assert.False(locked.Unlocked);
	}

	[Fact]
	public void MailboxClampsIndexesAndTheCurrentMail()
	{
		// With three mails, MaxMail 9 is clamped to 2, the last index. Indexes -1 and 12 give the
		// first and the last mail, and current_mail ends on Mail3.
		SaveGame.MaxMail = 9;
		Host.Start("Pottery");
		Do("wait 0.05");
		Inventory inv = Inventory.instance;
		Assert.Equal(3, inv.getMailNo());
		Assert.Equal("Mail1", inv.getMail(-1).name);
		Assert.Equal("Mail3", inv.getMail(12).name);
		Assert.Equal(2, SaveGame.MaxMail);
		Assert.Equal("Mail3", inv.current_mail.name);
	}
}
