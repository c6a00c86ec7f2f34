/*
 * Holds the catalog of Materialy items grouped into categories and fills two MenuSelector lists,
 * one for categories and one for items, for the shop and the painting views. SetSelectors must
 * supply both selectors first, because ShopFillCategorySelector, SelectCategory and
 * BuySelectedItem use them without a null check. Ownership is kept in PlayerPrefs under
 * "ItemKupiony" plus the item id, where 1 means bought, and any item priced 0 counts as owned. The
 * last entry of Kategorie is handled apart from the others when painting lists are built. Mail
 * access goes through the mailbox, with SaveGame.MaxMail kept inside its range.
 */
using System;
using UnityEngine;

/// <summary>
/// One catalog category: its ShopCategory, its items in Lista, and Specjalna, which keeps it out of
/// PaintingFillCategorySelector and out of the All view in FillWzorkiSelector.
/// </summary>
[System.Serializable]
public class WzorekCategory
{
    public ShopCategory Kategoria;
    public bool Specjalna;
    public Texture2D Icon;
    public string NazwaKategori;
    public Materialy[] Lista;
}

public class Inventory : MonoBehaviour
{
    public Materialy DefaultGlina;

    public WzorekCategory[] Kategorie;
    public MailBox mailbox;

    public static Inventory instance;

    private MenuSelector ShopSelektorKategori;
    private MenuSelector ShopSelektorItemsow;
    private MenuSelectorItem item_for_buy;
    private MenuSelectorItem item_in_collection;
    public Email current_mail;

    private void Awake()
    {
        // A second Inventory only logs; it still replaces instance, so the last one to wake is
        // used.
        if (instance != null)
        {
            Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
        }
        instance = this;

        item_for_buy = null;
    }

    void Start()
    {
        UpdateCurrentMail();

        // Stamps each item with its category's ShopCategory; BuySelectedItem reads it to choose
        // which counter to raise.
        for (int k = 0; k != Kategorie.Length; k++)
            for (int i = 0; i != Kategorie[k].Lista.Length; i++)
                Kategorie[k].Lista[i].Kategoria = Kategorie[k].Kategoria;
    }

    public void UpdateCurrentMail()
    {
        if (SaveGame.instance)
        {
            // Keeps MaxMail a valid mail index: with 10 mails, a saved 12 becomes 9 and -1 becomes
            // 0.
            SaveGame.MaxMail = Mathf.Clamp(SaveGame.MaxMail, 0, instance.mailbox.getMailsNo() - 1);
            current_mail = instance.mailbox.getCurrentMail();
        }
    }

    public Materialy getInventoryItemByID(int id)
    {
        for (int k = 0; k != Kategorie.Length; k++)
            for (int i = 0; i != Kategorie[k].Lista.Length; i++)
                if (Kategorie[k].Lista[i].id == id)
                    return Kategorie[k].Lista[i];

        return null;
    }

    public ShopCategory getWzorekFamilyByID(int id)
    {
        for (int k = 0; k != Kategorie.Length; k++)
            for (int i = 0; i != Kategorie[k].Lista.Length; i++)
                if (Kategorie[k].Lista[i].id == id)
                    return Kategorie[k].Kategoria;

        // An id not found in any category falls back to Farby.
        return ShopCategory.Farby;
    }

    public void ShopFillCategorySelector()
    {
        // DemoKategorie and DemoKategorieInactive hold indexes into Kategorie. Active categories
        // are added first, then inactive ones flagged true. A category appears only if it has at
        // least one unlocked, unbought item with a price.
        for (int i = 0; i != SaveGame.instance.DemoKategorie.Length; i++)
        {
            int n = SaveGame.instance.DemoKategorie[i];
            if (Kategorie[n].Lista.Length > 0 && GetShopItemsNo(Kategorie[n].Lista) > 0)
            {
                ShopSelektorKategori.AddShopSelectorCategory(Kategorie[n].Icon, Kategorie[n].Kategoria,
                    Kategorie[n].NazwaKategori, false);
            }
        }
        for (int i = 0; i != SaveGame.instance.DemoKategorieInactive.Length; i++)
        {
            int n = SaveGame.instance.DemoKategorieInactive[i];
            if (Kategorie[n].Lista.Length > 0 && GetShopItemsNo(Kategorie[n].Lista) > 0)
            {
                ShopSelektorKategori.AddShopSelectorCategory(Kategorie[n].Icon, Kategorie[n].Kategoria,
                    Kategorie[n].NazwaKategori, true);
            }
        }
    }

    public void PaintingFillCategorySelector()
    {
        if (ShopSelektorKategori)
        {
            ShopSelektorKategori.ClearSelector();
            // The last category is always listed first, whatever is owned; the loop stops before
            // it so it is not added twice.
            ShopSelektorKategori.AddSelectorCategory(Kategorie[(Kategorie.Length - 1)].Kategoria,
                Kategorie[(Kategorie.Length - 1)].NazwaKategori);
            for (int i = 0; i != (Kategorie.Length - 1); i++)
            {
                // Other categories appear only if they hold an owned or free item and are not
                // Specjalna.
                if (isMaterialTypeInInventory(Kategorie[i].Lista) && !Kategorie[i].Specjalna)
                    ShopSelektorKategori.AddSelectorCategory(Kategorie[i].Kategoria, Kategorie[i].NazwaKategori);
            }
        }
    }

    public void FillWzorkiSelector()
    {
        if (ShopSelektorItemsow)
        {
            ShopSelektorItemsow.ClearSelector();
           

            // 0 is taken to mean no brush category was chosen and is replaced by All.
            if (SaveGame.SelectedBrushCategory == 0)
                SaveGame.SelectedBrushCategory = (int) ShopCategory.All;

            ShopCategory selected = (ShopCategory) SaveGame.SelectedBrushCategory;




            // The last category's items always come first. The others follow when they match the
            // selection, or, under All, when they are not Specjalna.
            FillSelector(Kategorie[(Kategorie.Length - 1)].Lista);
            for (int i = 0; i < (Kategorie.Length - 1); i++)
            {
                if (Kategorie[i].Kategoria == selected || (selected == ShopCategory.All && !Kategorie[i].Specjalna))
                    FillSelector(Kategorie[i].Lista);
            }
        }
    }

    public void FillColorsSelector()
    {
        if (ShopSelektorKategori)
        {
            ShopSelektorKategori.ClearSelector();
            ShopSelektorKategori.AddSelectorCategory(ShopCategory.Dummy, "ID_GUI_COLORS");
        }
        if (ShopSelektorItemsow)
        {
            ShopSelektorItemsow.ClearSelector();

            // Every category tagged Farby is merged into the list, not only the first match.
            ShopCategory selected = ShopCategory.Farby;
            for (int i = 0; i != Kategorie.Length; i++)
            {
                if (Kategorie[i].Kategoria == selected)
                    FillSelector(Kategorie[i].Lista);
            }
        }
    }


    public void FillOrnamentsSelector()
    {
        if (ShopSelektorKategori)
        {
            ShopSelektorKategori.ClearSelector();
            ShopSelektorKategori.AddSelectorCategory(ShopCategory.Dummy, "ID_GUI_ORNAM_2");
        }
        if (ShopSelektorItemsow)
        {
            ShopSelektorItemsow.ClearSelector();

            ShopCategory selected = ShopCategory.Ornaments;
            for (int i = 0; i != Kategorie.Length; i++)
            {
                if (Kategorie[i].Kategoria == selected)
                    FillSelector(Kategorie[i].Lista);
            }
        }
    }

    public void FillGlinkiSelector()
    {
        if (ShopSelektorKategori)
        {
            ShopSelektorKategori.ClearSelector();
            ShopSelektorKategori.AddSelectorCategory(ShopCategory.Dummy, "ID_GUI_MATERIALS_2");
        }
        if (ShopSelektorItemsow)
        {
            ShopSelektorItemsow.ClearSelector();

            ShopCategory selected = ShopCategory.Glinki;
            for (int i = 0; i != Kategorie.Length; i++)
            {
                if (Kategorie[i].Kategoria == selected)
                    FillSelector(Kategorie[i].Lista);
            }
        }
    }

    /// <summary>
    /// Counts items the shop can still sell: unlocked, not yet bought and priced above 0. Example:
    /// two unlocked items priced 50, one already bought, plus a free one, give 1.
    /// </summary>
    private int GetShopItemsNo(Materialy[] mats)
    {
        int count = 0;
        for (int i = 0; i != mats.Length; i++)
        {
            Materialy m = mats[i];
            if (m.name == "brush_#Color_01")
            {
                m.isUnlocked();
            }
            if (mats[i].isUnlocked() && PlayerPrefs.GetInt("ItemKupiony" + m.id, 0) == 0 && m.Cena > 0)
                count++;
        }
        return count;
    }

    private void FillSelector(Materialy[] mats)
    {
        for (int i = 0; i != mats.Length; i++)
        {
            Materialy m = mats[i];
            // Owned means the bought flag is 1 or the item is free. Kupiony is set on the
            // Materialy object itself as it is added.
            if (PlayerPrefs.GetInt("ItemKupiony" + m.id, 0) == 1 || m.Cena == 0)
            {
                m.Kupiony = true;
                ShopSelektorItemsow.AddSelectorItem(m);
            }
        }
    }

    /// <summary>
    /// Stops at the first owned or free item; an empty array gives false.
    /// </summary>
    private bool isMaterialTypeInInventory(Materialy[] mats)
    {
        for (int i = 0; i != mats.Length; i++)
        {
            Materialy m = mats[i];
            if (PlayerPrefs.GetInt("ItemKupiony" + m.id, 0) == 1 || m.Cena == 0)
            {
                return true;
            }
        }
        return false;
    }


    public void SelectCategory(MenuSelectorItem button)
    {
        Materialy[] mats = null;
        // Drops any pick made under the previous category.
        item_for_buy = null;

        // There is no break, so when two categories share a ShopCategory the last one's list wins.
        // An unknown category leaves mats null and the item list untouched.
        for (int i = 0; i != Kategorie.Length; i++)
        {
            if (Kategorie[i].Kategoria == button.Category)
                mats = Kategorie[i].Lista;
        }

        if (mats != null)
        {
            ShopSelektorItemsow.ClearSelector();
           
            for (int i = 0; i != mats.Length; i++)
            {
                // Uses the same buyable test as GetShopItemsNo and passes the button's
                // permanent_disabled to each item.
                if (mats[i].isUnlocked() && PlayerPrefs.GetInt("ItemKupiony" + mats[i].id, 0) == 0 && mats[i].Cena > 0)
                    ShopSelektorItemsow.AddShopSelectorItem(mats[i], button.permanent_disabled);
            }
        }
    }

    public void SetSelectors(MenuSelector selektor_kategori, MenuSelector selektor_itemsow)
    {
        ShopSelektorKategori = selektor_kategori;
        ShopSelektorItemsow = selektor_itemsow;
    }

    public void SetItemToBuy(MenuSelectorItem buyme)
    {
        item_for_buy = buyme;
    }

    public MenuSelectorItem getItemToBuy()
    {
        return item_for_buy;
    }

    public void SetCollectionItem(MenuSelectorItem buyme)
    {
        item_in_collection = buyme;
    }

    public MenuSelectorItem getCollectionItem()
    {
        return item_in_collection;
    }

    public void BuySelectedItem()
    {
        // item_for_buy must have been set through SetItemToBuy.
        item_for_buy.Sold();



        // Example: a bought Ornaments item raises OrnamentsNo, and any category other than Farby
        // or Ornaments raises WzorkiNo.
        if (item_for_buy.material.Kategoria == ShopCategory.Farby)
            SaveGame.FarbyNo += 1;
        else if (item_for_buy.material.Kategoria == ShopCategory.Ornaments)
            SaveGame.OrnamentsNo += 1;
        else
            SaveGame.WzorkiNo += 1;

        // When isLastItem reports true, the selected category button is deleted. The pick is
        // cleared in every case.
        if (instance.ShopSelektorItemsow.isLastItem())
        {
            MenuSelectorItem it = instance.ShopSelektorKategori.getSelection();
            if (it)
                it.DeleteItem();
        }
            item_for_buy = null;
    }


    public int getMailNo()
    {
        return instance.mailbox.getMailsNo();
    }

    public Email getMail(int index)
    {
        // Out-of-range indexes are clamped: with 5 mails, 7 returns mail 4 and -1 returns mail 0.
        index = Mathf.Clamp(index, 0, (getMailNo() - 1));
        return instance.mailbox.getMail(index);
    }
}
