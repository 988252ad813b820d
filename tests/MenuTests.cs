/*
 * Drives the splash, main-menu and menus scenes through host commands and checks what the player
 * would see. Each command goes through Do, which returns everything logged while it runs, so
 * logged text can be checked as well as object state. Saved data is set with PlayerPrefs before
 * OpenMenus, so the menu scene reads it when it loads. Timings are sim-time waits, and the ranges
 * in the checks allow for the frame step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Looked up anew on each use, so after a scene reload it reaches the new Menus component and
	/// not a stale one.
	/// </summary>
	MenuChoice Menus { get { return On<MenuChoice>("Menus"); } }

	/// <summary>
	/// Loads scene 1 and presses start; a later test expects the start button to be enabled only
	/// about three seconds after the load.
	/// </summary>
	void OpenMenus() { Do("load 1", "wait 0.1", "click MainMenu BtnStart", "wait 0.1"); }

	[Fact]
	public void SplashFadesTheLogoInThenOutThenLoadsTheMenu()
	{
		// A time of one second falls midway through the logo fade, which is why the alpha is
		// checked in a band around 0.5; by three seconds the splash has reached step 1, and by
		// five it has loaded scene 1.
		Do("wait 1");
		Assert.InRange(On<splash>("Splash").logo.color.a, 0.4f, 0.6f);
		Do("wait 2");
		Assert.Equal(1, On<splash>("Splash").step);
		Do("wait 2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TitleFadesInThenTheStartButtonWhileTheCameraGlides()
	{
		Do("load 1", "wait 1");
		MainMenu menu = On<MainMenu>("MainMenu");
		Assert.InRange(menu.title.color.a, 0.4f, 0.6f);
		// At one second the title is half faded in and the start button is still disabled; by
		// three seconds the button is enabled and its label is half faded.
		Assert.False(menu.ImgStart.GetComponent<Button>().enabled);
		Assert.Equal(0, menu.txtCopyright.color.a);
		Vector3 cam = At("Main Camera");
		Do("wait 2");
		Assert.True(menu.ImgStart.GetComponent<Button>().enabled);
		Assert.InRange(menu.txtStart.color.a, 0.4f, 0.6f);
		Assert.NotEqual(cam, At("Main Camera"));
		Assert.Equal(new Color(0.1f, 0.1f, 0.1f, 1), menu.ship.material.color);
	}

	[Fact]
	public void StartButtonOpensTheMenusAndHeadsTheCameraToTheFirstViewpoint()
	{
		// Waits three seconds before clicking so the start button is enabled; after four more the
		// camera must lie within 0.5 of Viewpoint0.
		Do("load 1", "wait 3", "click MainMenu BtnStart", "wait 4");
		Assert.True(Obj("Menus").activeSelf);
		Assert.True(Menus.enabled);
		Assert.True((At("Main Camera") - At("Viewpoint0")).magnitude < 0.5f);
	}

	[Fact]
	public void MenuButtonsOpenTheirScreensAndQuitEndsTheGame()
	{
		OpenMenus();
		Do("wait 4");
		Assert.True(Menus.btnMoreGames.activeSelf);
		// Before Race is pressed the guiguiRace object sits near a fixed point; afterwards it must
		// be above a height of 100.
		Assert.True((At("guiguiRace") - new Vector3(-0.75f, 0.49f, -1.56f)).magnitude < 1);
		Do("click Menus BtnRace", "wait 1");
		Assert.True(Menus.menuModeGame.activeSelf);
		Assert.False(Menus.btnMoreGames.activeSelf);
		Assert.True(At("guiguiRace").y > 100);
		Do("click Menus BtnMod");
		Assert.True(Menus.menuCustom.activeSelf);
		Do("click Menus GoToCustomShip");
		Assert.Equal(2, Menus.stepMenu);
		Do("click Menus BtnCredit");
		Assert.True(Menus.menuCredit.activeSelf);
		Assert.False(Menus.menuCustom.activeSelf);
		// NoQuit closes the quit box and brings the More Games button back.
		Do("click Menus BtnQuit", "click Menus NoQuit", "wait 0.1");
		Assert.False(Menus.menuQuit.activeSelf);
		Assert.True(Menus.btnMoreGames.activeSelf);
		// The stub's OpenURL and Quit only log, so the returned output is what proves that each
		// button was acted on.
		Assert.Contains("Opens https://", Do("click Menus MoreGames"));
		Assert.Contains("Application quits", Do("click Menus BtnQuit", "click Menus YesQuit"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void BackGoesFromShopToCustomiseFromTrackChoiceToModesElseToTheMainMenu()
	{
		OpenMenus();
		// Back leaves the shop for customise (step 2) and track choice for modes (step 1); from
		// modes it goes to step 0 and hides the modes menu.
		Do("click Menus BtnMod", "click Menus BtnShop", "click Menus BtnBack");
		Assert.Equal(2, Menus.stepMenu);
		Assert.True(Menus.menuCustom.activeSelf);
		Do("click Menus BtnRace", "click Menus BtnSingleRace", "click Menus BtnBack");
		Assert.Equal(1, Menus.stepMenu);
		Assert.True(Menus.menuModeGame.activeSelf);
		Do("click Menus BtnBack");
		Assert.Equal(0, Menus.stepMenu);
		Assert.False(Menus.menuModeGame.activeSelf);
	}

	[Fact]
	public void ColourScreenSavesTheColourPaintsTheHullAndSpinsTheShip()
	{
		OpenMenus();
		Vector3 before = Obj("Ship").transform.forward;
		// Red is saved as colour 3. The angle between the old and new facing is acos of the dot
		// product of two unit vectors, so the ship must turn 25 to 35 degrees in one second while
		// staying level.
		Do("click Menus BtnMod", "click Menus BtnChangeColor", "click Menus SetColorRed", "wait 1");
		Assert.Equal(3, PlayerPrefs.GetInt("colorPlayer"));
		Assert.Equal(new Color(0.4f, 0.09f, 0.09f, 1), Menus.coquePlayer.color);
		Vector3 facing = Obj("Ship").transform.forward;
		Assert.InRange(System.Math.Acos(Vector3.Dot(before, facing)) * 180 / System.Math.PI, 25, 35);
		Assert.Equal(0, facing.y, 3);
		Do("click Menus BtnBack", "wait 0.1");
		Assert.False(On<RotateObj>("Ship").enabled);
	}

	[Fact]
	public void ShopBuysWithEnoughMoneyAndRaisesThePrice()
	{
		// The shop's first accessory buy costs 200, taking 500 down to 300. After it the count is
		// 2, the price is 400 and the bar reads 2 out of 10, which gives 0.2.
		PlayerPrefs.SetInt("money", 500);
		OpenMenus();
		Do("click Menus BtnMod", "click Menus BtnShop", "wait 0.1", "click Menus BuyAcc", "wait 0.1");
		Assert.Contains("txtMoney: You have : 300", Do("show"));
		Assert.Equal(2f, PlayerPrefs.GetFloat("nbAchatAcc"));
		Assert.Equal("400", Text("txtPriceAcc"));
		Assert.Equal(0.2f, Menus.progBarAcc.fillAmount, 3);
	}

	[Fact]
	public void ShopRefusesWithoutEnoughMoneyCompletesAtTenAndCapsMoney()
	{
		// Money above the cap shows as 99999. A count of 10 reads Complete and disables the add
		// button.
		PlayerPrefs.SetInt("money", 150000);
		PlayerPrefs.SetFloat("nbAchatSpeed", 10);
		OpenMenus();
		Do("click Menus BtnMod", "click Menus BtnShop", "wait 0.1");
		Assert.Equal(99999, Menus.money);
		Assert.Equal("Complete", Text("txtPriceSpeed"));
		Assert.Equal("", Text("txtAddSpeed"));
		Assert.False(Menus.btnAddSpeed.enabled);
		// With only 100 money a steering buy must change nothing: the money stays at 100 and
		// nbAchatSteer is never written.
		PlayerPrefs.SetInt("money", 100);
		Do("wait 0.1", "click Menus BuySteer");
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.False(PlayerPrefs.HasKey("nbAchatSteer"));
	}

	[Fact]
	public void EraseDeletesAllSavedDataAndLocksTheTracksAgain()
	{
		// A podium on track one (posLvlNeige 1) sets unlockTrack[1] to 1. Erase then clears every
		// key and puts colour back to 4 and gamePlay back to 0.
		PlayerPrefs.SetInt("money", 900);
		PlayerPrefs.SetInt("posLvlNeige", 1);
		PlayerPrefs.SetInt("colorPlayer", 2);
		PlayerPrefs.SetInt("gamePlay", 1);
		OpenMenus();
		Do("click Menus BtnMod", "click Menus BtnShop", "wait 0.1", "click Menus BtnErase");
		Assert.True(Menus.menuErase.activeSelf);
		Do("click Menus NoErase");
		Assert.True(Menus.menuShop.activeSelf);
		Assert.Equal(1, Menus.unlockTrack[1]);
		Do("click Menus BtnErase", "click Menus btnYesErase", "wait 0.1");
		Assert.Contains("txtMoney: You have : 0", Do("show"));
		Assert.Equal(0, Menus.unlockTrack[1]);
		Assert.Equal(4, Menus.colorPlayer);
		Assert.Equal(0, Menus.gamePlay);
		Assert.False(PlayerPrefs.HasKey("posLvlNeige"));
	}

	[Fact]
	public void SingleRaceShowsTheTrackThenLoadsItOnATouchAfterLoading()
	{
		OpenMenus();
		Do("click Menus BtnRace", "click Menus BtnSingleRace", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("modeGame"));
		string shown = Do("show");
		Assert.Contains("txtTrack: Snow Ring", shown);
		Assert.Contains("TxtNbOfTrack: 1/ 8", shown);
		Assert.Contains("txtRank: Pos---", shown);
		// Fire1 is held through the first second, so the panel still reads loading. A touch is
		// accepted only after the prompt appears at about two seconds, and it loads scene 2.
		Do("click Menus StartRace", "hold Fire1", "wait 1");
		Assert.True(Menus.panelLoad.activeSelf);
		Assert.Equal("Loading, please wait...", Text("txtLoad"));
		Do("release Fire1", "wait 1.1");
		Assert.Equal("Touch the the screen to continue\t", Text("txtLoad"));
		Do("hold Fire1", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TrackChoiceWrapsAndUnlocksATrackOnlyAfterAPodiumOnTheOneBefore()
	{
		// Third place on track one unlocks track two, City, but fourth on City leaves track three
		// locked. Previous from track 1 wraps to 8, and Next twice goes 8, 1, 2.
		PlayerPrefs.SetInt("posLvlNeige", 3);
		PlayerPrefs.SetInt("posLvlVille", 4);
		OpenMenus();
		Do("click Menus BtnRace", "click Menus BtnSingleRace", "click Menus PreviousTrack", "wait 0.1");
		Assert.Contains("TxtNbOfTrack: 8/ 8", Do("show"));
		Do("click Menus NextTrack", "click Menus NextTrack", "wait 0.1");
		string shown = Do("show");
		Assert.Contains("txtTrack: City", shown);
		Assert.Contains("txtRank: Pos4", shown);
		Do("click Menus NextTrack", "wait 0.1");
		Assert.Contains("txtTrack: To unlock this track", Do("show"));
		Assert.Same(Menus.imgTrack[8], Menus.imgBtnTrack.sprite);
		// Starting a locked track keeps scene 1 even with Fire1 held for three seconds, and shows
		// no loading panel.
		Do("click Menus StartRace", "hold Fire1", "wait 3");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Menus.panelLoad.activeSelf);
		Do("click Menus PreviousTrack", "wait 0.1", "release Fire1", "click Menus BtnBack");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Menus.menuModeGame.activeSelf);
	}

	[Fact]
	public void CupLoadsTheFirstTrackOnATouchAfterTwoSeconds()
	{
		OpenMenus();
		// Cup mode is stored as modeGame 2; after 1.5 seconds the track is not yet loaded, and by
		// 2.5 seconds scene 2 is.
		Do("click Menus BtnRace", "click Menus BtnCup", "hold Fire1", "wait 1.5");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("modeGame"));
		Do("wait 1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ConnectButtonReachesThePlayServicesAndTheirAnswersAreLogged()
	{
		Do("load 1");
		// The gui command presses a GUI.Button label directly, and the answers of the
		// play-services calls show up only in the log.
		Assert.Contains("Player Connected Event received", Do("gui Connect"));
		Assert.Contains("Player Disconected Event received", Do("click PlayServices PlayerDisconected"));
	}
}
