/*
 * Plays track scenes through host commands: the countdown, a whole race run frame by frame, pause,
 * the end screen's buttons, the ranking scene, the track editor and the moving scenery. The
 * full-race test checks each lap crossing against the stub WaypointProgressTracker, whose
 * progressDistance grows by movement along facing plus Loop.Length each time the route wraps.
 * Other tests skip the race by setting ManagerTrack fields with "set" commands, such as playerPos
 * and startGame 3 to reach the end screen. Scene numbers and saved keys are paired as the tests
 * use them: scene 2 with posLvlNeige and scene 9 with posLvlEspace.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class RaceTests : Play
{
	ManagerTrack Track { get { return On<ManagerTrack>("Manager_Track"); } }

	[Fact]
	public void RaceGoesRoundItsLapsFromTheTouchToTheEndScreenByItself()
	{
		Do("load 2", "wait 1");
		Assert.True(Obj("FlyoverCamera").activeSelf);
		Assert.Equal(0, At("Player").z);
		// Each countdown step is one second after the touch, and the four sfxDecompte cues must be
		// played in order, 0 to 3, across the collected output.
		string cues = Do("hold Fire1", "wait 0.1", "release Fire1");
		Assert.Equal("3", Text("txtDecompte0"));
		cues += Do("wait 1");
		Assert.Equal("2", Text("txtDecompte0"));
		cues += Do("wait 1");
		Assert.Equal("1", Text("txtDecompte0"));
		cues += Do("wait 1");
		Assert.Equal(Enumerable.Range(0, 4).Select(n => "sfxDecompte" + n + " plays"), cues.Split('\n').Where(l => l.StartsWith("sfxDecompte")));
		string hud = Do("show");
		Assert.Contains("txtLap: Lap : 1/3", hud);
		Assert.Contains("txtChrono: Time : 0:0:1", hud);
		string[] ships = { "Player", "CPU", "02", "03", "04", "05", "06" };
		List<string> banners = new List<string>();
		int place = Track.playerPos;
		// The loop allows at most 3000 frames of 0.02 seconds, which is sixty seconds of game
		// time, and ends once the end panel shows.
		for (int frame = 0; frame < 3000; frame++)
		{
			int laps = Track.counterLap;
			Do("wait 0.02");
			if (Track.panelTrack.activeSelf) break;
			// The HUD is written in Update, before this frame's ranking.
			Assert.Equal("Pos : " + place + "/7", Text("txtPos"));
			place = Track.playerPos;
			if (Track.counterLap == laps) continue;
			banners.Add(Text("infoLapTxt"));
			// A lap is counted near z 60. On the first crossing laps is 1, so driven must equal z
			// within 0.1; on the second it must equal z plus one Loop.Length.
			Assert.InRange(At("Player").z, 59.5f, 61.5f);
			float driven = On<WaypointProgressTracker>("Player").progressDistance;
			Assert.InRange(driven - At("Player").z - Loop.Length * (laps - 1), -0.1f, 0.1f);
			// The player's own tracker never counts as ahead of itself, so place is one plus the
			// number of other ships with more progress.
			Assert.Equal(1 + ships.Count(s => On<WaypointProgressTracker>(s).progressDistance > driven), place);
			Assert.Equal(place.ToString(), Text("TextShip0"));
			Assert.Equal(place, On<Ranker>("Player").Pos);
		}
		Assert.Equal(new[] { "Lap 2 / 3", "Last lap", "Finish" }, banners);
		Assert.StartsWith(" You are " + place, Text("txtFinalPos"));
		Assert.False(Obj("Canvas").activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndTheButtonsContinueRetryOrLeave()
	{
		Race();
		// With timeScale 0 the stub's deltaTime is step times 0, which is why a one-second wait
		// leaves the player where it was.
		Do("hold Escape", "wait 0.1", "release Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Track.panelPause.activeSelf);
		Vector3 paused = At("Player");
		Do("wait 1");
		Assert.Equal(paused, At("Player"));
		Do("click Manager_Track Continue", "click Manager_Track ViewPort", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Track.panelPause.activeSelf);
		Assert.Equal(Track.posCamFPS, Obj("PlayerCamera").transform.localPosition);
		ManagerTrack before = Track;
		// Retry reloads scene 2, so Track then gives a new ManagerTrack instance rather than the
		// old one.
		Do("click Manager_Track Retry", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotSame(before, Track);
		Do("click Manager_Track Menu", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void EndButtonsKeepTheLowestPlaceOfEachTrackInCupModeOnly()
	{
		PlayerPrefs.SetInt("modeGame", 2);
		PlayerPrefs.SetInt("posLvlNeige", 2);
		// In cup mode the smaller place is kept: a saved 2 stays 2 after finishing third, then
		// becomes 1 after finishing first. In single mode nothing is saved for scene 9.
		Do("load 2", "wait 0.1", "set Manager_Track ManagerTrack playerPos 3", "click Manager_Track BtnNext", "wait 0.1");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("posLvlNeige"));
		Do("load 2", "wait 0.1", "set Manager_Track ManagerTrack playerPos 1", "click Manager_Track Menu2", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("posLvlNeige"));
		PlayerPrefs.SetInt("modeGame", 1);
		Do("load 9", "wait 0.1", "set Manager_Track ManagerTrack playerPos 1", "click Manager_Track ShowRank", "wait 0.1");
		Assert.Equal(10, Application.loadedLevel);
		Assert.False(PlayerPrefs.HasKey("posLvlEspace"));
	}

	[Fact]
	public void EndScreenNamesThePlaceAndOffersTheNextRaceByTheRules()
	{
		PlayerPrefs.SetInt("modeGame", 1);
		// Setting startGame to 3 brings up the end screen straight away. In single mode there is
		// no Next button; in cup mode Next shows only for places up to third.
		Do("load 3", "wait 0.1", "set Manager_Track ManagerTrack playerPos 1", "set Manager_Track ManagerTrack startGame 3", "wait 0.1");
		Assert.Equal(" You are 1st", Text("txtFinalPos"));
		Assert.False(Track.btnNext.activeSelf);
		Assert.False(Track.showRank.activeSelf);
		PlayerPrefs.SetInt("modeGame", 2);
		Do("load 3", "wait 0.1", "set Manager_Track ManagerTrack playerPos 2", "set Manager_Track ManagerTrack startGame 3", "wait 0.1");
		Assert.Equal(" You are 2nd", Text("txtFinalPos"));
		Assert.True(Track.btnNext.activeSelf);
		Assert.True(Track.txtUnlock.enabled);
		Do("set Manager_Track ManagerTrack playerPos 5", "wait 0.1");
		Assert.Equal(" You are 5th\n you need to be at least 3rd to go to the next race", Text("txtFinalPos"));
		Assert.False(Track.btnNext.activeSelf);
		Do("load 2", "wait 0.1", "set Manager_Track ManagerTrack playerPos 1", "set Manager_Track ManagerTrack startGame 3", "wait 0.1");
		Assert.False(Track.txtUnlock.enabled);
		Do("load 9", "wait 0.1", "set Manager_Track ManagerTrack playerPos 3", "set Manager_Track ManagerTrack startGame 3", "wait 0.1");
		Assert.Equal(" You are 3rd\n Thanks for playing !", Text("txtFinalPos"));
		Assert.True(Track.showRank.activeSelf);
		Assert.False(Track.btnNext.activeSelf);
	}

	[Fact]
	public void RankingSceneShowsTheSavedPlacesAndRetriesATrack()
	{
		PlayerPrefs.SetInt("posLvlNeige", 2);
		Do("load 10", "wait 0.1");
		// Every track without a saved place shows "---".
		Assert.StartsWith("01 - Snow : 2\n02 - Town : ---", Text("txtRank"));
		Assert.EndsWith("08 - Space : ---", Text("txtRank"));
		// Retry03 picks Sea and loads scene 4. After one second the music has faded to about 0 and
		// the ranking panel is hidden, and by 2.1 seconds the scene has switched.
		Do("click Ranking Retry03", "wait 1");
		Assert.Equal("Sea", Text("txtLoad"));
		Assert.InRange(On<AudioSource>("Music").volume, -0.1f, 0.1f);
		Assert.False(Obj("panelRanking").activeSelf);
		Do("wait 1.1");
		Assert.Equal(4, Application.loadedLevel);
		Do("load 10", "wait 0.1", "click Ranking Menu", "wait 2.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TrackEditorHidesTheCanvasesDropsCheckpointsAndYawsTheShip()
	{
		Race();
		// After a tilt of 0.5 for 1.1 seconds exactly one CP_1 stands at the root above y -100,
		// and the ship has yawed to the right.
		Do("set Player EditTrack creaCP true", "enable Player EditTrack", "tilt 0.5", "wait 1.1");
		Assert.False(Obj("Canvas").activeSelf);
		Assert.False(Obj("TouchButtons").activeSelf);
		Assert.Equal("CP_1", Assert.Single(Engine.objects.Where(g => g.name.StartsWith("CP_") && g.transform.position.y > -100 && g.transform.parent == null)).name);
		Assert.Equal("CP_0", On<EditTrack>("Player").cp.name);
		Assert.True(Obj("Player").transform.forward.x > 0.1f);
		string drawn = Do("gizmos");
		// Split gives one more piece than there are matches, so 4 means three cubes were drawn and
		// 13 means twelve lines.
		Assert.Equal(4, drawn.Split("Gizmo cube").Length);
		Assert.Equal(13, drawn.Split("Gizmo line").Length);
	}

	[Fact]
	public void SceneryScrollsFliesFollowsAndSlides()
	{
		Do("load 2", "axis Horizontal 1", "wait 1", "move Player 5 0 5", "wait 0.5");
		// After 1.5 seconds with Horizontal held at 1 the road's offset is near 1.5 and Sonic is
		// near z 15, and the camera rig stays on the player.
		Assert.InRange(On<Renderer>("Road").material.mainTextureOffset.y, 1.4f, 1.6f);
		Assert.InRange(At("Sonic").z, 14, 16);
		Assert.True((At("CameraRig") - At("Player")).magnitude < 0.1f);
		Assert.InRange(At("MoveShip").x, -1, 0);
		Assert.True(Obj("Sonic").transform.up.y > 0.99f);
	}
}
