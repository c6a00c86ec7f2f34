/*
 * Plays the Gallery scene through the host and checks its scripts by what they leave behind:
 * transforms, renderers and material colours, menu state, PlayerPrefs, saved PNG files, the
 * current level and the console log. Each test first sets the PlayerPrefs the scene reads, then
 * starts the scene with Open and drives it with timed host commands. Timings are checked on both
 * sides of an expected change, for example still "Gallery" after 0.9 s and "Pottery" 0.15 s later.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GalleryTests : GameTest
{
	GalleryMenu menu;

	/// <summary>
	/// The mode is written before Host.Start so the scene already finds it while it is built. The
	/// collection test shows the scene puts the key back to 0 once a mode of 1 has been used.
	/// </summary>
	void Open(int mode)
	{
		PlayerPrefs.SetInt("Gallery Mode", mode);
		Host.Start("Gallery");
		menu = GalleryMenu.instance;
	}

	[Fact]
	public void DragSpinsThePotWithInertiaAndPinchZooms()
	{
		Open(0);
		GalleryCameraControl orbit = Find<GalleryCameraControl>("CameraPivot");
		Transform camera = GameObject.Find("MainCamera").transform;
		// Press at (100,100), drag to (300,-500) over a frame, then release. The next 0.1 s must
		// still turn the yaw by more than a degree, which shows inertia. The large vertical move
		// pins the pitch at MaxYAngle, and the pivot's rotation must be exactly
		// Euler(CamRotation).
		Do("wait 0.5; mouse 100 100; down; wait 0.02; mouse 300 -500; wait 0.02; up; wait 0.02");
		float yaw = orbit.CamRotation.y;
		Do("wait 0.1");
		Assert.True(orbit.CamRotation.y > yaw + 1);
		Assert.Equal(orbit.MaxYAngle, orbit.CamRotation.x);
		Assert.Equal(Quaternion.Euler(orbit.CamRotation).ToString(), orbit.transform.localRotation.ToString());
		Assert.Equal(-15f, camera.localPosition.z);

		// Two fingers first 100 px apart, then 400 px apart, pull the camera in from -15 without
		// reaching the limit. A 4000 px spread must stop it at exactly -5.
		Do("touch 100 100 200 100; wait 0.02; touch 0 100 400 100; wait 0.5");
		Assert.InRange(camera.localPosition.z, -14.9f, -5f);
		Do("touch 0 100 4000 100; wait 0.5");
		Assert.Equal(-5f, camera.localPosition.z);
	}

	[Fact]
	public void OpeningFadesInShowsTheControlPageAndExitOnlyForTheCollection()
	{
		Open(0);
		Do("wait 0.02");
		// In mode 0 no ExitButton exists, and Escape leaves the level unchanged. Mode 1 shows the
		// button, starts with the fader fully opaque, and leaves for Pottery on Escape with "Start
		// In Collection" set.
		Assert.Equal("no ExitButton on the screen", Do("click ExitButton"));
		Do("key Escape; wait 1.5");
		Assert.Equal("Gallery", Player.level);
		Assert.Null(GameObject.Find("PhotoAlbumButton"));
		Assert.Null(GameObject.Find("PhotoShareButton"));
		Assert.Equal(MenuState.GalleryControl, menu.menu_state);
		Assert.True(Find<IconGlueMaster>("ControlPage").UpdateMe);
		Assert.False(Find<IconGlueMaster>("PhotoFramePage").UpdateMe);
		Assert.False(GameObject.Find("Fader").renderer.enabled);

		Open(1);
		Do("wait 0.02");
		Assert.Equal(0, PlayerPrefs.GetInt("Gallery Mode", -1));
		Assert.True(GameObject.Find("ExitButton"));
		Assert.True(GameObject.Find("Fader").renderer.enabled);
		Assert.Equal(1f, GameObject.Find("Fader").renderer.material.GetColor("_Color").a);
		Do("key Escape; wait 1.1");
		Assert.Equal("Pottery", Player.level);
		Assert.Equal(1, PlayerPrefs.GetInt("Start In Collection"));
	}

	[Fact]
	public void TakePhotoSavesTheJugsPhotoAndOpensTheCollection()
	{
		PlayerPrefs.SetInt("Gallery Dzban ID", 7);
		Open(0);
		Do("wait 0.5; click TakePhoto");
		Assert.True(Find<AudioSource>("Sounds").isPlaying);
		Assert.False(Find<Camera>("MainCamera").enabled);
		Assert.True(GameObject.Find("Fader").renderer.enabled);
		AssertPng(SaveGame.GetMasterPath() + "Dzban7.png", 256, 256);
		Assert.Equal(256, GameObject.Find("ThePhoto").renderer.material.GetTexture("_MainTex").width);

		// Presses after the photo are ignored.
		Do("send GalleryMenu HandleButton TakePhoto2; wait 0.8");
		Assert.False(File.Exists(Saved("Pottery/Pottery 1.png")));
		Assert.Equal("Gallery", Player.level);
		Do("wait 0.2");
		Assert.Equal("Pottery", Player.level);
		Assert.Equal(1, PlayerPrefs.GetInt("Start In Collection"));
	}

	[Fact]
	public void AlbumPhotoIsSizedToTheScreenAndHandedToTheAlbum()
	{
		Open(1);
		Do("wait 0.5; send GalleryMenu HandleButton TakePhoto2");
		// 910×512 keeps the 1280×720 screen's shape at a height of 512 (512×1280/720 ≈ 910.2). The
		// file goes under Pottery in the data folder, not the master path, and PictureName moves
		// on from 1 to 2.
		AssertPng(Saved("Pottery/Pottery 1.png"), 910, 512);
		Assert.False(File.Exists(SaveGame.GetMasterPath() + "Pottery 1.png"));
		Assert.Equal(2, PlayerPrefs.GetInt("PictureName"));
		Assert.Contains("Toast: Added to gallery.", log.ToString());
		Do("wait 1");
		Assert.Equal("Pottery", Player.level);
	}

	[Fact]
	public void SharedPhotoIsRemovedHalfASecondAfterTheAppResumes()
	{
		Screen.width = 720;
		Screen.height = 1280;
		Open(1);
		Do("wait 0.5; send GalleryMenu HandleButton SharePhoto");
		// On the 720×1280 portrait screen, the shared picture is the screen scaled by 0.5625,
		// giving 405×720.
		AssertPng(Saved("Pottery 1.png"), 405, 720);
		Assert.Contains("Share sheet: " + Saved("Pottery 1.png"), log.ToString());
		// The second spent in the background does not count. The file must still exist 0.45 s
		// after resume and be gone by 0.55 s.
		Do("pause; wait 1; resume; wait 0.45");
		Assert.True(File.Exists(Saved("Pottery 1.png")));
		Do("wait 0.1");
		Assert.False(File.Exists(Saved("Pottery 1.png")));
		Assert.Equal("Gallery", Player.level);
	}

	[Fact]
	public void ExitFadesToBlackAndIgnoresLaterPresses()
	{
		Open(1);
		// The TakePhoto click after Exit must be ignored: the camera stays on and no Dzban0.png is
		// written. The fader is opaque by 0.9 s, and the level changes by 1.05 s.
		Do("wait 0.5; click ExitButton; click TakePhoto; wait 0.9");
		Assert.True(Find<Camera>("MainCamera").enabled);
		Assert.Equal(1f, GameObject.Find("Fader").renderer.material.GetColor("_Color").a);
		Assert.Equal("Gallery", Player.level);
		Do("wait 0.15");
		Assert.Equal("Pottery", Player.level);
		Assert.False(File.Exists(SaveGame.GetMasterPath() + "Dzban0.png"));
	}

	[Fact]
	public void BackgroundsCycleSevenThemesOnceBought()
	{
		Open(0);
		// Without the themes purchase the button is absent. Clicks then step the walls and ground
		// through the themes: the first gives cottage, the sixth neandertal, and the seventh wraps
		// to bkg_preview, so the cycle holds seven themes.
		Assert.Equal("no BackgroundButton on the screen", Do("click BackgroundButton"));
		PlayerPrefs.SetInt("pl.lorlarix.pottery.themes", 1);
		Open(0);
		Do("wait 0.1; click BackgroundButton");
		Assert.Equal("bkg_cottage_preview_blue", GameObject.Find("Wall3").renderer.material.GetTexture("_MainTex").name);
		Assert.Equal("bkg_cottage_preview", GameObject.Find("Wall4").renderer.material.GetTexture("_MainTex").name);
		Assert.Equal("bkg_cottage_preview_ground", GameObject.Find("Ground").renderer.material.GetTexture("_MainTex").name);
		Do("click BackgroundButton; click BackgroundButton; click BackgroundButton; click BackgroundButton; click BackgroundButton");
		Assert.Equal("bkg_neandertal_preview_blue", GameObject.Find("Wall1").renderer.material.GetTexture("_MainTex").name);
		Do("click BackgroundButton");
		Assert.Equal("bkg_preview", GameObject.Find("Wall2").renderer.material.GetTexture("_MainTex").name);
	}

	[Fact]
	public void PagesSwitchThroughTheClipsEvents()
	{
		Open(0);
		Do("wait 0.6");
		// The camera handler reaches x = 20 by 0.55 s, but the state switches only between 0.55 s
		// and 1.05 s, when the clip's event fires. Discard must turn MainCamera back on and return
		// to the control page at x = 0.
		menu.SwithTo(menu.PhotoFramePage, false);
		Do("wait 0.55");
		Assert.Equal(20f, GameObject.Find("GUICameraHandler").transform.position.x);
		Assert.Equal(MenuState.GalleryControl, menu.menu_state);
		Do("wait 0.5");
		Assert.Equal(MenuState.GalleryPhotoFrame, menu.menu_state);
		Assert.Same(menu.PhotoFramePage, menu.AktywneMenu);

		menu.MainCamera.enabled = false;
		Do("click DiscardButton");
		Assert.True(menu.MainCamera.enabled);
		Do("wait 1.1");
		Assert.Equal(MenuState.GalleryControl, menu.menu_state);
		Assert.Equal(0f, GameObject.Find("GUICameraHandler").transform.position.x);

		menu.SwithTo(menu.PhotoFramePage, false);
		Do("wait 1.1; click AcceptButton; wait 0.55");
		Assert.Equal("Pottery", Player.level);
	}

	[Fact]
	public void SuperTutorialStepFivePulsesTheTarget()
	{
		PlayerPrefs.SetInt("SuperTutorialStep", 5);
		Open(0);
		Renderer target = GameObject.Find("SuperTutorialTarget").renderer;
		Do("wait 0.1");
		// Two samples 0.2 s apart must differ, and each must stay within 0..1, so the target's
		// alpha keeps changing rather than fading once.
		float a = target.material.GetColor("_Color").a;
		Do("wait 0.2");
		Assert.NotEqual(a, target.material.GetColor("_Color").a);
		Assert.InRange(target.material.GetColor("_Color").a, 0f, 1f);
	}
}
