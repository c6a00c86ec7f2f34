// The example host's scene builders: each builds its scene whole, as its scene file would hold
// it, with every reference the scripts use set.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Loader()
	{
		GameObject logo = Obj("Logo");
		// The Loader's logoIdRenderer is the GUITexture on its own object.
		logo.AddComponent<Loader>().logoIdRenderer = logo.AddComponent<GUITexture>();
		Add<IDAdsManager>("Ads");
	}

	public static void Pottery()
	{
		SaveGame save = Add<SaveGame>("SaveGame");
		// These are indexes into the Kategorie array below: 0 to 3 are sold, 4 is shown disabled,
		// and 5, the special basic group, is in neither list.
		save.DemoKategorie = new[] { 0, 1, 2, 3 };
		save.DemoKategorieInactive = new[] { 4 };

		GameObject inv = Obj("Inventory");
		Inventory inventory = inv.AddComponent<Inventory>();
		// The order is fixed by those indexes and by DefaultGlina below; groups 4 to 6 have no
		// named ShopCategory member, so they are cast from numbers.
		inventory.Kategorie = new[] {
			Category(inv, ShopCategory.Farby, "ID_CAT_COLORS", false, "Color_White 1 0", "brush_#Color_01 2 30", "Color_Blue 3 60", "Color_Gold 4 200 locked"),
			Category(inv, ShopCategory.Ornaments, "ID_CAT_ORNAMENTS", false, "Ornament_Stripes 10 0", "Ornament_Waves 11 40", "Ornament_Gold 12 150"),
			Category(inv, ShopCategory.Glinki, "ID_CAT_CLAYS", false, "Clay_Red 20 0", "Clay_White 21 50"),
			Category(inv, (ShopCategory)4, "ID_CAT_BRUSHES_DOTS", false, "Brush_Dots 30 0", "Brush_Stars 31 80"),
			Category(inv, (ShopCategory)5, "ID_CAT_BRUSHES_LEAVES", false, "Brush_Leaves 40 0", "Brush_Flowers 41 120"),
			Category(inv, (ShopCategory)6, "ID_CAT_BASIC", true, "Brush_Basic 50 0"),
		};
		// Kategorie[2] is the clay group, so the default clay is Clay_Red, which costs nothing.
		inventory.DefaultGlina = inventory.Kategorie[2].Lista[0];
		inventory.mailbox = Add<MailBox>("MailBox", inv);
		// This makes three orders paying 50, 80 and 120, and the third starts locked.
		inventory.mailbox.Maile = new[] { Mail(inventory.mailbox, 1, 50), Mail(inventory.mailbox, 2, 80), Mail(inventory.mailbox, 3, 120) };
		inventory.mailbox.Maile[2].Unlocked = false;

		GameObject shop = Obj("ShopPage");
		ControlTouchPage page = shop.AddComponent<ControlTouchPage>();
		page.SelektorKategori = Add<MenuSelector>("Categories", shop);
		// The items list, the buy button and the money text sit to the right of the categories, at
		// x 5 and 10.
		page.SelektorItemsow = Add<MenuSelector>("Items", shop, 5);
		page.BuyButton = Obj("BuyButton", shop, 10);
		page.Money = Add<TextMesh>("Money", shop, 10, 2);
		// A format pattern with one {0} slot rather than a finished label.
		page.Money.text = "Money: {0}";

		Add<Input3>("Input3");
		Lights();
		Add<IDAdsManager>("Ads");
	}

	public static void Gallery()
	{
		// The fader comes first, so its Start runs before GalleryMenu's starts the fade.
		GalleryScreenFader fader = Add<GalleryScreenFader>("Fader");
		fader.gameObject.AddComponent<Renderer>();

		GameObject gm = Obj("GalleryMenu");
		GalleryMenu menu = gm.AddComponent<GalleryMenu>();
		// Each clip's event, half a second in, sends its function name to this object, where
		// GalleryMenu sits: the fade-in ends in onWylotEnd and the fade-out in onWlotEnd.
		Animation animation = gm.AddComponent<Animation>();
		animation.AddClip(Clip("onWylotEnd"), "Gallery Fade In");
		animation.AddClip(Clip("onWlotEnd"), "Gallery Fade Out");

		// The control page sits at x 0 and the photo-frame page at x 20; each carries the
		// MenuState that names it.
		MenuPage control = Page("ControlPage", 0, MenuState.GalleryControl);
		menu.ExitButton = Button("ExitButton", control, Buttons.ExitGallery);
		Button("TakePhoto", control, Buttons.TakePhoto);
		menu.PhotoAlbumButton = Button("PhotoAlbumButton", control, Buttons.TakePhoto2);
		menu.PhotoShareButton = Button("PhotoShareButton", control, Buttons.SharePhoto);
		GameObject background = Button("BackgroundButton", control, Buttons.ChangeBackground);
		MenuPage frame = Page("PhotoFramePage", 20, MenuState.GalleryPhotoFrame);
		frame.gameObject.AddComponent<PhotoShootFrame>();
		Button("AcceptButton", frame, Buttons.AcceptPhoto);
		Button("DiscardButton", frame, Buttons.DiscardPhoto);
		// The control page is also the page shown first.
		menu.ControlPage = menu.AktywneMenu = control;
		menu.PhotoFramePage = frame;
		// These are the pages' own materials, which is why Page gives every page a Renderer.
		menu.FadeMaterials = new[] { control.renderer.material, frame.renderer.material };

		menu.GUICameraHandler = Obj("GUICameraHandler");
		menu.GUICamera = Add<Camera>("GUICamera", menu.GUICameraHandler, 0, 0, -10);
		GalleryCameraControl orbit = Add<GalleryCameraControl>("CameraPivot");
		// The main camera is a child of the orbit pivot, 15 units behind it, so turning the pivot
		// swings the camera round.
		menu.MainCamera = Add<Camera>("MainCamera", orbit.gameObject, 0, 0, -15);
		orbit.TheCamera = menu.MainCamera.gameObject;
		// The photo camera has no parent and stands at (0, 2, -12).
		menu.PhotoShootCamera = Add<Camera>("PhotoShootCamera", null, 0, 2, -12);
		menu.ThePhoto = Add<Renderer>("ThePhoto").gameObject;
		menu.FlashFade = fader;

		Theme2 theme = Add<Theme2>("Theme");
		foreach (FieldInfo f in typeof(Theme2).GetFields())
			if (f.Name.EndsWith("_name")) f.SetValue(theme, f.Name.Substring(0, f.Name.Length - 5));
		theme.backgroundButton = background;
		// The four walls stand 20 units out on each side of the theme object, with the ground 1
		// unit below it.
		theme.wall1 = Add<Renderer>("Wall1", theme.gameObject, 0, 0, 20).gameObject;
		theme.wall2 = Add<Renderer>("Wall2", theme.gameObject, 20, 0, 0).gameObject;
		theme.wall3 = Add<Renderer>("Wall3", theme.gameObject, 0, 0, -20).gameObject;
		theme.wall4 = Add<Renderer>("Wall4", theme.gameObject, -20, 0, 0).gameObject;
		theme.ground = Add<Renderer>("Ground", theme.gameObject, 0, -1, 0).gameObject;

		Sounds sounds = Add<Sounds>("Sounds");
		sounds.PhotoShot = sounds.gameObject.AddComponent<AudioSource>();
		Add<Hand>("Hand");
		Lights();
		// The tutorial target sits 3 units above the control page and needs a Renderer because
		// UpdateColors sets its material's colour.
		menu.SuperTutorialTarget = Add<FastGUITextureC>("SuperTutorialTarget", control.gameObject, 0, 3);
		menu.SuperTutorialTarget.gameObject.AddComponent<Renderer>();
		Add<IDAdsManager>("Ads");
	}

	/// <summary>
	/// Parenting comes before the position, so x, y and z are relative to the parent when there is
	/// one.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Every call makes a new object, named and placed as Obj does, holding one component of type
	/// T.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component, new()
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static void Lights()
	{
		// Each scene's light carries a LightSettings script.
		Add<Light>("Light").gameObject.AddComponent<LightSettings>();
	}

	/// <summary>
	/// A group of the inventory; each item is "name id price", with "locked" after it when locked.
	/// The items are data, kept hidden: the shop shows them through its selectors.
	/// </summary>
	static WzorekCategory Category(GameObject inventory, ShopCategory category, string name, bool special, params string[] items)
	{
		// The icon is a 1 by 1 texture named after the group's string id, so show prints that id
		// as its texture name.
		WzorekCategory c = new WzorekCategory { Kategoria = category, NazwaKategori = name, Specjalna = special, Icon = new Texture2D(1, 1) { name = name } };
		c.Lista = new Materialy[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			// For example, "Color_Gold 4 200 locked" gives an object named Color_Gold with id 4,
			// price 200 and Unlocked false; with three words, Unlocked is true.
			string[] w = items[i].Split(' ');
			// The object's name matters, since Materialy.isUnlocked looks up PlayerPrefs under it.
			Materialy m = c.Lista[i] = Add<Materialy>(w[0], inventory);
			m.id = int.Parse(w[1]);
			m.Cena = int.Parse(w[2]);
			m.Unlocked = w.Length < 4;
			m.gameObject.SetActive(false);
		}
		return c;
	}

	static Email Mail(MailBox box, int no, int payment)
	{
		Email mail = Add<Email>("Mail" + no, box.gameObject);
		// Mail 1 gets the text id ID_MAIL_1, and so on.
		mail.TrescID = "ID_MAIL_" + no;
		mail.KasaZaZamowienie = payment;
		return mail;
	}

	static MenuPage Page(string name, float x, MenuState state)
	{
		MenuPage page = Add<MenuPage>(name, null, x);
		page.IdentyfikatorMenu = state;
		page.gameObject.AddComponent<IconGlueMaster>();
		page.gameObject.AddComponent<Renderer>();
		return page;
	}

	static GameObject Button(string name, MenuPage page, Buttons id)
	{
		// Inside this class the bare name Button means the method, so the component type needs
		// global::.
		global::Button button = Add<global::Button>(name, page.gameObject);
		button.ButtonID = id;
		return button.gameObject;
	}

	/// <summary>A half-second clip whose event, at its end, calls the named function.</summary>
	static AnimationClip Clip(string function)
	{
		AnimationClip clip = new AnimationClip { length = 0.5f };
		clip.AddEvent(new AnimationEvent { functionName = function, time = 0.5f });
		return clip;
	}
}
