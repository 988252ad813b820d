/*
 * Drives the game through text commands passed to Do, such as load, wait, click, tilt, move, set,
 * hold and release, then checks ship, CPU, boost and UI state with xUnit assertions. Each test
 * first calls Race or loads a scene by number and waits briefly before reading anything. The On,
 * At, Obj and Text lookups read the live scene, and MaxShop seeds PlayerPrefs before the scene
 * reads them. Some tests search the text that Do returns for expected messages.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class ShipTests : Play
{
	/// <summary>
	/// The lookup runs again on every access, so after a load it returns the component on the new
	/// scene's Player.
	/// </summary>
	MoveMeshShip Ship { get { return On<MoveMeshShip>("Player"); } }

	void MaxShop()
	{
		// A count of 10 in both keys gives acceleration 10 and top speed 40 in the speed test.
		PlayerPrefs.SetFloat("nbAchatAcc", 10);
		PlayerPrefs.SetFloat("nbAchatSpeed", 10);
	}

	[Fact]
	public void ControlModeIsSavedShownGreenAndTouchButtonsSteerTheShip()
	{
		// After the accelerometer click the test checks only that the key exists; the tactile
		// click that follows must store 1.
		Do("load 1", "wait 0.1", "click MainMenu BtnStart", "wait 0.1", "click Menus BtnAccelerometer", "wait 0.1");
		Assert.True(PlayerPrefs.HasKey("gamePlay"));
		Assert.Equal(Color.green, On<MenuChoice>("Menus").txtAccelerometer.color);
		Do("click Menus BtnTactile", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("gamePlay"));
		Assert.Equal(Color.green, On<MenuChoice>("Menus").txtTactile.color);
		Assert.Equal(Color.white, On<MenuChoice>("Menus").txtAccelerometer.color);
		Race();
		Assert.True(Obj("TouchButtons").activeSelf);
		// The tilt points left while the right button is held, so an x above 1 shows the button
		// steered the ship.
		Do("tilt -1", "click Button_turnRight Touch", "wait 1", "click Button_turnRight UnTouch");
		Assert.True(At("Player").x > 1);
	}

	[Fact]
	public void FreshInstallSteersFromTiltPastTheDeadZone()
	{
		Race();
		Assert.False(Obj("TouchButtons").activeSelf);
		// A tilt of 0.05 must leave x at 0 to three decimals, while 0.5 must move the ship past
		// 0.3 in the same half second.
		Do("tilt 0.05", "wait 0.5");
		Assert.Equal(0, At("Player").x, 3);
		Do("tilt 0.5", "wait 0.5");
		Assert.True(At("Player").x > 0.3f);
	}

	[Fact]
	public void SteeringStartsFromOnePurchaseAsTheShopCountsIt()
	{
		Do("load 2", "wait 0.1");
		// With no steering purchases the turn rate is 5.5, and a stored count of 2 gives 6 after
		// the short wait.
		Assert.Equal(5.5f, Ship.turn, 3);
		PlayerPrefs.SetFloat("nbAchatSteer", 2);
		Do("wait 0.1");
		Assert.Equal(6f, Ship.turn, 3);
	}

	[Fact]
	public void PlayerShipSpeedsUpToTheShopsTopSpeedOnTheRoadAndStopsAtTheEnd()
	{
		MaxShop();
		Race();
		Assert.Equal(10, Ship.acc, 3);
		Assert.Equal(40, Ship.maxSpeed, 3);
		// Out of the lane of the boost pad, which it would take on every lap.
		Do("move Player 7.5 0 0");
		float speed = Ship.currentSpeed;
		Do("wait 1");
		// With acc 10, one second adds about 10 to the speed, and the range allows for frame
		// timing; nine more seconds reach the cap of 40.
		Assert.InRange(Ship.currentSpeed - speed, 9, 11);
		Do("wait 9");
		Assert.InRange(Ship.currentSpeed, 39, 41);
		Assert.Equal(0, At("Player").y, 3);
		// A startGame value of 3 ends the race, after which the player must not move for a second.
		Do("set Manager_Track ManagerTrack startGame 3", "wait 0.1");
		Vector3 stopped = At("Player");
		Do("wait 1");
		Assert.Equal(stopped, At("Player"));
	}

	[Fact]
	public void LeavingTheRoadBringsGravityBack()
	{
		Race();
		// An x of 50 lies off the road, and there y must fall below -0.1 within a second.
		Do("wait 1", "move Player 50 0 10", "wait 1");
		Assert.True(At("Player").y < -0.1f);
	}

	[Fact]
	public void CpuStatsFollowTheTrackAndTheyDriveAndBoostWhenBehind()
	{
		Do("load 5", "wait 0.1");
		Assert.InRange(On<SpiderPlayer>("03").maxSpeed, 26, 28);
		Do("load 4", "wait 0.1");
		Assert.Equal(10, On<SpiderPlayer>("03").turn, 3);
		Race();
		Assert.Equal(6, On<SpiderPlayer>("03").turn, 3);
		Do("wait 1");
		Assert.True(At("03").z > 1);
		Assert.Equal(0, At("03").y, 3);
		Assert.False(On<SpiderPlayer>("06").booster);
		// Moving the player 40 ahead leaves 06 behind and turns its booster on. Putting the player
		// level with 06 must turn it off within 3 seconds.
		Do("move Player 0 0 40", "wait 0.2");
		Assert.True(On<SpiderPlayer>("06").booster);
		Do("move Player 0 0 " + At("06").z.ToString(CultureInfo.InvariantCulture), "wait 3");
		Assert.False(On<SpiderPlayer>("06").booster);
	}

	[Fact]
	public void CpusSidestepAwayFromTheCarTheyTouch()
	{
		Race();
		// CPU at -6 and 02 at -6.6 overlap, and one short step moves CPU to -5, away from 02,
		// while 02 stays where it is.
		Do("move CPU -6 0 2", "move 02 -6.6 0 2", "move 03 -1 0 2", "wait 0.05");
		Assert.Equal(-5, At("CPU").x, 2);
		Assert.Equal(-6.6f, At("02").x, 2);
		// On the right side, 04 at 9.4 moves to 10.4, away from 05 at 8.8, which stays put.
		Do("move 04 9.4 0 2", "move 05 8.8 0 2", "wait 0.05");
		Assert.Equal(10.4f, At("04").x, 2);
		Assert.Equal(8.8f, At("05").x, 2);
	}

	[Fact]
	public void BoostPadSpeedsThePlayerPastTopSpeedWithItsEffects()
	{
		MaxShop();
		Race();
		// The pad is reached within three seconds and the vibration message appears in the output.
		// Speed must then pass the top speed of 40.
		Assert.Contains("The device vibrates", Do("wait 3"));
		Do("wait 1.5");
		Assert.True(Ship.currentSpeed > 42);
		BoosterPlayer boost = On<BoosterPlayer>("Player");
		Assert.True(boost.globalCam.fieldOfView > 70);
		Assert.True(boost.meshBoost.material.color.a > 0.5f);
		Assert.Equal(25, boost.particleFx[3].emissionRate);
	}

	[Fact]
	public void CpuPadsBoostTheSpiderAndTheBoosterShips()
	{
		Race();
		// 02 and 06 are placed near the CPU pad, and the output must name 06 as boosted.
		Do("move 02 0 0 29.5", "move 06 0.9 0 30.5");
		Assert.Contains("Otherboost : 06", Do("wait 0.3"));
		Assert.True(On<BoosterCpu>("02").doBoost);
		Assert.True(On<SpiderPlayer>("02").booster);
		Assert.Equal(25, On<BoosterCpu>("02").particleFx[0].emissionRate);
		Booster booster = On<Booster>("06");
		float speed = booster.currentSpd;
		Do("wait 0.5");
		Assert.True(booster.currentSpd > speed);
		Do("wait 3");
		Assert.False(booster.doBoost);
	}

	[Fact]
	public void CoinsFillTheManualBoostWhichSpeedsTheShipThroughBoosterPlayer()
	{
		MaxShop();
		Race();
		// After 2.2 seconds, 10 coins are collected, which shows the boost button.
		Do("wait 2.2");
		BOOSTMANUAL manual = On<BOOSTMANUAL>("Player");
		Assert.Equal(10, manual.count);
		Assert.True(manual.btnBoost.gameObject.activeSelf);
		Assert.False(On<BoosterPlayer>("Player").doBoost);
		// Out of the lane of the coins and the boost pad.
		Do("move Player 7.5 0 " + At("Player").z.ToString(CultureInfo.InvariantCulture), "wait 2");
		Assert.InRange(Ship.currentSpeed, 39, 41);
		Do("click Player ButtonBoost", "wait 0.1");
		Assert.Equal("Manual boost x2", Text("txtboost"));
		Assert.False(manual.btnBoost.gameObject.activeSelf);
		float top = 0;
		// Speed is sampled every 0.02 seconds until doBoost clears, so the peak is caught and must
		// pass 50.
		while (On<BoosterPlayer>("Player").doBoost)
		{
			Do("wait 0.02");
			top = System.Math.Max(top, Ship.currentSpeed);
		}
		Assert.True(top > 50);
		Do("wait 3");
		Assert.InRange(Ship.currentSpeed, 39, 41);
	}

	[Fact]
	public void ManualBoostNeedsTenThenTwentyThenThirtyCoinsAndEndsAfterThree()
	{
		// A count of 5 against the first threshold of 10 fills the bar to 0.5.
		Do("load 2", "wait 0.1", "set Player BOOSTMANUAL count 5", "wait 0.1");
		BOOSTMANUAL manual = On<BOOSTMANUAL>("Player");
		Assert.Equal(0.5f, manual.progBarrManualBoost.fillAmount, 3);
		// After the first use, 19 coins are below the next threshold of 20, so the button stays
		// hidden.
		Do("set Player BOOSTMANUAL count 10", "wait 0.1", "click Player ButtonBoost", "set Player BOOSTMANUAL count 19", "wait 0.1");
		Assert.Equal("Manual boost x2", Text("txtboost"));
		Assert.False(manual.btnBoost.gameObject.activeSelf);
		Do("set Player BOOSTMANUAL count 20", "wait 0.1");
		Assert.True(manual.btnBoost.gameObject.activeSelf);
		Do("click Player ButtonBoost", "set Player BOOSTMANUAL count 30", "wait 0.1");
		Assert.Equal("Manual boost x1", Text("txtboost"));
		Do("click Player ButtonBoost", "wait 0.1");
		// After the third use the label shows dashes and both the bar and the button are off.
		Assert.Equal("----", Text("txtboost"));
		Assert.False(manual.progBarrManualBoost.enabled);
		Assert.False(manual.btnBoost.gameObject.activeSelf);
	}

	[Fact]
	public void LiveRankingPlacesTheShipsOnceTheRaceStarts()
	{
		// Before Fire1 starts the race, a progress of 500 still leaves the label as dashes.
		Do("load 2", "wait 0.1", "set Player WaypointProgressTracker progressDistance 500", "wait 0.1");
		Assert.Equal("-----", Text("TextUI"));
		Do("hold Fire1", "wait 0.1", "release Fire1", "wait 3.1");
		Assert.Equal("Pos 1/7", Text("TextUI"));
		Assert.Equal("1", Text("TextShip0"));
		Assert.Equal(1, On<ManagerTrack>("Manager_Track").playerPos);
		Assert.Contains("txtPos: Pos : 1/7", Do("show"));
	}

	[Fact]
	public void RankerAgreesWithTheLabelsAndGivesTiedShipsTheWorsePlace()
	{
		Do("load 2", "wait 0.1");
		// CPU and 02 get the same acceleration and top speed and both start from zero, so they
		// stay tied and must both be placed 2nd.
		foreach (string ship in new[] { "CPU", "02" })
			Do("set " + ship + " SpiderPlayer acc 4", "set " + ship + " SpiderPlayer maxSpeed 30", "set " + ship + " SpiderPlayer currentSpeed 0");
		Do("hold Fire1", "wait 0.1", "release Fire1", "wait 5");
		Assert.Equal("2", Text("TextShip1"));
		Assert.Equal("2", Text("TextShip2"));
		Assert.Equal(2, On<Ranker>("CPU").Pos);
		Assert.Equal(2, On<Ranker>("02").Pos);
	}

	[Fact]
	public void LookCPCountsTheTracksCheckpointsAndEachOneEntered()
	{
		Do("load 2", "wait 0.1");
		Assert.Equal(3, On<lookCP>("Player").nbOfCP);
		Assert.Equal(3, On<ManagerTrack>("Manager_Track").nbCP);
		// Ten seconds of racing take the player into 2 of the 3 checkpoints.
		Do("hold Fire1", "wait 0.1", "release Fire1", "wait 10");
		Assert.Equal(2, On<lookCP>("Player").count);
	}
}
