/*
 * Runs one race scene as a state machine keyed on startGame and stepped by Update: 0 shows the
 * track through the show camera until a click or Fire1, 1 counts down three seconds with sound
 * cues, 2 runs the race, and 3 shows the result screen. Laps come from lookCP.count on the player,
 * compared against nbCP, which Start reads once. The position shown in the race is whatever
 * GetPlayerPlosition last stored. The UI handlers restore Time.timeScale and load scenes by build
 * index, and SavePlace keeps the best position per level in PlayerPrefs.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

[Serializable]
public class ManagerTrack : MonoBehaviour
{
	public int view;
	public Transform cam;
	public int nbOfShip;
	public Transform parentShip;
	public Transform player;
	public int maxLap;
	public Text txtLap;
	public int playerCounter;
	public int playerLap;
	public Text txtPos;
	public Text txtShipPos;
	public int playerPos;
	public int nbCP;
	public Text txtChrono;
	private float seconde;
	private float minute;
	private float hour;
	public int modeGamePlay;
	public GameObject uiTactile;
	public GameObject panelPause;
	public int currentLvl;
	public GameObject infoLap;
	public Text infoLapTxt;
	public float tpsInfoLap;
	public GameObject camShow;
	public GameObject folderShips;
	public GameObject[] Ships;
	public int nbShips;
	public int startGame;
	public GameObject playerCam;
	public GameObject camMiniMap;
	public GameObject canvas;
	public GameObject canvasShow;
	public GameObject parentPointShow;
	public int nbOfPoint;
	public Transform[] listPointShow;
	public Transform pointShow;
	public float speedShowForward;
	public float speedShowRotation;
	public float distOfPointShow;
	public int pointShowSelected;
	public Text[] txtDecompte;
	public float decompteStart = 3f;
	public Transform lastCp;
	public Transform ligneDeDepart;
	public AudioSource[] sfxDecompte;
	public float tpsEnd;
	public bool end;
	public int counterLap;
	public GameObject panelTrack;
	public Text txtFinalPos;
	public string idPos;
	public Text txtInfoStartRace;
	public GameObject btnNext;
	public int modeGame;
	public Text txtUnlock;
	public Vector3 posCamTPS;
	public Vector3 posCamFPS;
	public GameObject showRank;
	public float tpsShow;
	public float elevation;
	public float speedOrient;
	public float maxdist;

	public virtual void Start()
	{
		txtUnlock.enabled = false;
		view = 0;
		// nbOfShip counts only the direct children of parentShip and is the total shown in every
		// position text.
		nbOfShip = parentShip.childCount;
		// Read once, so lookCP must already hold its checkpoint count when this Start runs.
		nbCP = player.GetComponent<lookCP>().nbOfCP;
		playerLap = 1;
		counterLap = 1;
		// Value 1 shows the touch UI and 0 hides it; any other stored value leaves uiTactile as
		// the scene set it.
		if (PlayerPrefs.HasKey("gamePlay"))
			modeGamePlay = PlayerPrefs.GetInt("gamePlay");
		else
			modeGamePlay = 0;
		if (modeGamePlay == 0)
			uiTactile.SetActive(false);
		if (modeGamePlay == 1)
			uiTactile.SetActive(true);
		panelPause.SetActive(false);
		// currentLvl is the build index. EndGame and SavePlace branch on it, and Retry reloads it.
		currentLvl = Application.loadedLevel;
		infoLap.SetActive(false);
		startGame = 0;
		nbShips = folderShips.transform.childCount;
		// Ships follows the children of folderShips in hierarchy order. Index 0 has its
		// MoveMeshShip toggled, while indices from 1 up have their SpiderPlayer toggled.
		Ships = new GameObject[nbShips];
		for (int a = 0; a < Ships.Length; a++)
			Ships[a] = folderShips.transform.GetChild(a).gameObject;
		panelTrack.SetActive(false);
		if (PlayerPrefs.HasKey("modeGame"))
			modeGame = PlayerPrefs.GetInt("modeGame");
	}

	/// <summary>
	/// These are separate ifs rather than else-ifs, so a phase that changes startGame lets the next
	/// phase run in the same frame. Nothing in this class sets startGame back from 3.
	/// </summary>
	public virtual void Update()
	{
		if (startGame == 0)
			ShowPiste();
		if (startGame == 1)
			Decompte();
		if (startGame == 2)
			InGame();
		if (startGame == 3)
			EndGame();
	}

	public virtual void ShowPiste()
	{
		// This runs every frame of the show. With a single ship the loop body never runs, so the
		// MoveMeshShip on Ships[0] is not disabled either.
		for (int a = 1; a < Ships.Length; a++)
		{
			Ships[a].GetComponentInChildren<SpiderPlayer>().enabled = false;
			Ships[0].GetComponentInChildren<MoveMeshShip>().enabled = false;
		}
		playerCam.GetComponent<AudioListener>().enabled = false;
		playerCam.SetActive(false);
		camShow.SetActive(true);
		camMiniMap.SetActive(false);
		canvas.SetActive(false);
		canvasShow.SetActive(true);
		// Once startGame becomes 1, Decompte runs later in this same frame.
		if (Input.GetMouseButton(0) || Input.GetButton("Fire1"))
			startGame = 1;
	}

	public virtual void Decompte()
	{
		canvasShow.SetActive(false);
		canvas.SetActive(true);
		camShow.GetComponent<AudioListener>().enabled = false;
		camShow.SetActive(false);
		playerCam.SetActive(true);
		playerCam.GetComponent<AudioListener>().enabled = true;
		camMiniMap.SetActive(true);
		if (view == 0)
			cam.transform.localPosition = posCamTPS;
		if (view == 1)
			cam.transform.localPosition = posCamFPS;
		// Counts down from 3 seconds in scaled time. The cue windows are 0.2 s wide, and a cue
		// that is already playing is not started again, so each plays once.
		decompteStart -= 1 * Time.deltaTime;
		if (decompteStart > 2.8f && decompteStart <= 3 && !sfxDecompte[0].isPlaying)
			sfxDecompte[0].Play();
		if (decompteStart > 1.8f && decompteStart <= 2 && !sfxDecompte[1].isPlaying)
			sfxDecompte[1].Play();
		if (decompteStart > 0.8f && decompteStart <= 1 && !sfxDecompte[2].isPlaying)
			sfxDecompte[2].Play();
		// On the frame the count reaches zero, the last cue plays and state 2 begins. No countdown
		// text is set on that frame, and InGame overwrites both texts straight after.
		if (decompteStart <= 0)
			sfxDecompte[3].Play();
		if (decompteStart <= 0)
			startGame = 2;
		else
		{
			// Ceil shows 2.4 as "3" and 0.3 as "1".
			txtDecompte[0].text = "" + Mathf.Ceil(decompteStart);
			txtDecompte[1].text = "" + Mathf.Ceil(decompteStart);
		}
	}

	/// <summary>
	/// Only stores the value; ranking is not computed here.
	/// </summary>
	public virtual void GetPlayerPlosition(int playerPosition)
	{
		playerPos = playerPosition;
	}

	public virtual void InGame()
	{
		txtDecompte[0].text = "Lap " + playerLap + "/ " + maxLap;
		txtDecompte[1].text = "Pos" + playerPos + "/ " + nbOfShip;
		txtDecompte[0].fontSize = 4;
		txtDecompte[1].fontSize = 4;
		for (int a = 1; a < Ships.Length; a++)
		{
			Ships[a].GetComponentInChildren<SpiderPlayer>().enabled = true;
			Ships[0].GetComponentInChildren<MoveMeshShip>().enabled = true;
			// Sent from inside the loop, so the message goes to this GameObject Ships.Length - 1
			// times each frame, and never when there is only one ship.
			gameObject.SendMessage("StartRanking", true, SendMessageOptions.DontRequireReceiver);
		}
		if (view == 0)
			cam.transform.localPosition = posCamTPS;
		if (view == 1)
			cam.transform.localPosition = posCamFPS;
		txtLap.text = "Lap : " + playerLap + "/" + maxLap;
		txtPos.text = "Pos : " + playerPos + "/" + nbOfShip;
		playerCounter = player.GetComponent<lookCP>().count;
		// lookCP.count reaching nbCP completes a lap. It is reset to 0, so every lap takes all
		// the checkpoints, as the first one does.
		if (playerCounter >= nbCP)
		{
			player.GetComponent<lookCP>().count = 0;
			playerLap++;
			counterLap++;
			// counterLap moves in step with playerLap but is not clamped. The lap that finishes
			// the race still shows the banner, because counterLap then equals maxLap + 1.
			if (counterLap <= maxLap + 1)
				infoLap.SetActive(true);
		}
		// With maxLap 3, the third completion raises playerLap to 4; it is clamped back to 3 and
		// end is set.
		if (playerLap >= maxLap + 1)
		{
			playerLap = maxLap;
			end = true;
		}
		// Tracing maxLap 3: the first completion gives "Lap 2 / 3", the second gives "Last lap"
		// (counterLap 3), and the third gives "Finish" (end set, counterLap 4). The banner hides
		// after 2 s of scaled time.
		if (infoLap.activeSelf)
		{
			if (playerLap < maxLap)
				infoLapTxt.text = "Lap " + playerLap + " / " + maxLap;
			if (!end)
			{
				if (counterLap == maxLap)
					infoLapTxt.text = "Last lap";
			}
			else
			{
				if (counterLap >= maxLap + 1)
					infoLapTxt.text = "Finish";
			}
			tpsInfoLap += 1 * Time.deltaTime;
			if (tpsInfoLap >= 2)
			{
				tpsInfoLap = 0;
				infoLap.SetActive(false);
			}
		}
		seconde += 1 * Time.deltaTime;
		// Seconds wrap at 60 and keep the fraction above it. Ceil shows 59.3 as 60, so the
		// display can read 60 for up to a second.
		if (seconde >= 60)
		{
			seconde -= 60;
			minute += 1;
		}
		if (minute > 59)
		{
			minute = 0;
			hour += 1;
		}
		if (hour > 23)
			hour = 0;
		// minute and hour only ever hold whole numbers, so Ceil changes only the seconds.
		txtChrono.text = "Time : " + Mathf.Ceil(hour) + ":" + Mathf.Ceil(minute) + ":" + Mathf.Ceil(seconde);
		// Pause sets timeScale to 0. InGame still runs each frame, but deltaTime is then 0, so the
		// chrono, banner timer and end timer all freeze.
		if (Input.GetKey(KeyCode.Escape))
			Pause();
		if (end)
		{
			// After the finish the race keeps running for 2 s of scaled time before the result
			// screen.
			tpsEnd += 1 * Time.deltaTime;
			if (tpsEnd >= 2)
				startGame = 3;
		}
	}

	/// <summary>
	/// Runs every frame in state 3, so the UI, texts and listPointShow are rebuilt each frame. A
	/// playerPos below 1 leaves idPos at its previous value.
	/// </summary>
	public virtual void EndGame()
	{
		if (playerPos == 1)
			idPos = "st";
		if (playerPos == 2)
			idPos = "nd";
		if (playerPos == 3)
			idPos = "rd";
		if (playerPos > 3)
			idPos = "th";
		for (int a = 1; a < Ships.Length; a++)
		{
			Ships[0].GetComponentInChildren<MoveMeshShip>().enabled = false;
			Ships[a].GetComponentInChildren<SpiderPlayer>().enabled = false;
		}
		playerCam.GetComponent<AudioListener>().enabled = false;
		camShow.GetComponent<AudioListener>().enabled = true;
		// The viewport slides left at 0.5 per second. From x = 0 it reaches -1 after 2 s, and then
		// the player camera is deactivated.
		if (playerCam.GetComponent<Camera>().rect.x > -1)
		{
			Rect rect = playerCam.GetComponent<Camera>().rect;
			rect.x -= 0.5f * Time.deltaTime;
			playerCam.GetComponent<Camera>().rect = rect;
		}
		if (playerCam.GetComponent<Camera>().rect.x <= -1)
			playerCam.SetActive(false);
		camShow.SetActive(true);
		camMiniMap.SetActive(false);
		canvas.SetActive(false);
		canvasShow.SetActive(true);
		panelTrack.SetActive(true);
		nbOfPoint = parentPointShow.transform.childCount;
		listPointShow = new Transform[nbOfPoint];
		for (int g = 0; g < listPointShow.Length; g++)
			listPointShow[g] = parentPointShow.transform.GetChild(g).transform;
		// In modeGame 1 there is never a next button. Otherwise level 9 ends the series with a
		// thanks text and showRank. Other levels offer the next race only for a top-three finish,
		// and they show txtUnlock except on level 2.
		if (modeGame == 1)
		{
			btnNext.SetActive(false);
			txtFinalPos.text = " You are " + playerPos + idPos;
		}
		else
		{
			if (currentLvl != 9)
			{
				if (showRank)
					showRank.SetActive(false);
				if (playerPos <= 3)
				{
					btnNext.SetActive(true);
					if (currentLvl != 2)
						txtUnlock.enabled = true;
					txtFinalPos.text = " You are " + playerPos + idPos;
				}
				else
				{
					btnNext.SetActive(false);
					txtFinalPos.text = " You are " + playerPos + idPos + "\n you need to be at least 3rd to go to the next race";
				}
			}
			else
			{
				if (playerPos <= 3)
					txtUnlock.enabled = true;
				txtFinalPos.text = " You are " + playerPos + idPos + "\n Thanks for playing !";
				btnNext.SetActive(false);
				showRank.SetActive(true);
			}
		}
		txtInfoStartRace.text = string.Empty;
	}

	/// <summary>
	/// Cycles view between 0 and 1. Decompte and InGame apply the matching camera offset every
	/// frame.
	/// </summary>
	public virtual void ViewPort()
	{
		view++;
		if (view > 1)
			view = 0;
	}

	/// <summary>
	/// Time.timeScale is global and survives scene loads, so every exit path below sets it back to
	/// 1.
	/// </summary>
	public virtual void Pause()
	{
		Time.timeScale = 0.0f;
		panelPause.SetActive(true);
	}

	public virtual void Continue()
	{
		Time.timeScale = 1.0f;
		panelPause.SetActive(false);
	}

	public virtual void Retry()
	{
		Time.timeScale = 1.0f;
		panelPause.SetActive(false);
		Application.LoadLevel(currentLvl);
	}

	/// <summary>
	/// Unlike Menu2, this leaves without calling SavePlace.
	/// </summary>
	public virtual void Menu()
	{
		Time.timeScale = 1.0f;
		panelPause.SetActive(false);
		Application.LoadLevel(1);
	}

	public virtual void Menu2()
	{
		Time.timeScale = 1.0f;
		SavePlace();
		panelPause.SetActive(false);
		PlayerPrefs.Save();
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Saves the result, then loads the scene whose build index follows the current one. ShowRank
	/// does the same.
	/// </summary>
	public virtual void BtnNext()
	{
		int level = Application.loadedLevel;
		SavePlace();
		PlayerPrefs.Save();
		Application.LoadLevel(level + 1);
	}

	public virtual void ShowRank()
	{
		int level = Application.loadedLevel;
		SavePlace();
		PlayerPrefs.Save();
		Application.LoadLevel(level + 1);
	}

	/// <summary>
	/// Only in modeGame 2 and only for levels 2 to 9. It keeps the lowest position under each
	/// level's key: with 3 stored, a new 2 is written and a new 4 is ignored. A missing key is
	/// written unconditionally.
	/// </summary>
	public virtual void SavePlace()
	{
		if (modeGame == 2)
		{
			if (currentLvl == 2)
			{
				if (PlayerPrefs.HasKey("posLvlNeige"))
				{
					if (playerPos < PlayerPrefs.GetInt("posLvlNeige"))
						PlayerPrefs.SetInt("posLvlNeige", playerPos);
				}
				else
					PlayerPrefs.SetInt("posLvlNeige", playerPos);
			}
			if (currentLvl == 3)
			{
				if (PlayerPrefs.HasKey("posLvlVille"))
				{
					if (playerPos < PlayerPrefs.GetInt("posLvlVille"))
						PlayerPrefs.SetInt("posLvlVille", playerPos);
				}
				else
					PlayerPrefs.SetInt("posLvlVille", playerPos);
			}
			if (currentLvl == 4)
			{
				if (PlayerPrefs.HasKey("posLvlMer"))
				{
					if (playerPos < PlayerPrefs.GetInt("posLvlMer"))
						PlayerPrefs.SetInt("posLvlMer", playerPos);
				}
				else
					PlayerPrefs.SetInt("posLvlMer", playerPos);
			}
			if (currentLvl == 5)
			{
				if (PlayerPrefs.HasKey("posLvlCanyon"))
				{
					if (playerPos < PlayerPrefs.GetInt("posLvlCanyon"))
						PlayerPrefs.SetInt("posLvlCanyon", playerPos);
				}
				else
					PlayerPrefs.SetInt("posLvlCanyon", playerPos);
			}
			if (currentLvl == 6)
			{
				if (PlayerPrefs.HasKey("posLvlGrotte"))
				{
					if (playerPos < PlayerPrefs.GetInt("posLvlGrotte"))
						PlayerPrefs.SetInt("posLvlGrotte", playerPos);
				}
				else
					PlayerPrefs.SetInt("posLvlGrotte", playerPos);
			}
			if (currentLvl == 7)
			{
				if (PlayerPrefs.HasKey("posLvlVolcan"))
				{
					if (playerPos < PlayerPrefs.GetInt("posLvlVolcan"))
						PlayerPrefs.SetInt("posLvlVolcan", playerPos);
				}
				else
					PlayerPrefs.SetInt("posLvlVolcan", playerPos);
			}
			if (currentLvl == 8)
			{
				if (PlayerPrefs.HasKey("posLvlAir"))
				{
					if (playerPos < PlayerPrefs.GetInt("posLvlAir"))
						PlayerPrefs.SetInt("posLvlAir", playerPos);
				}
				else
					PlayerPrefs.SetInt("posLvlAir", playerPos);
			}
			if (currentLvl == 9)
			{
				if (PlayerPrefs.HasKey("posLvlEspace"))
				{
					if (playerPos < PlayerPrefs.GetInt("posLvlEspace"))
						PlayerPrefs.SetInt("posLvlEspace", playerPos);
				}
				else
					PlayerPrefs.SetInt("posLvlEspace", playerPos);
			}
		}
		PlayerPrefs.Save();
	}
}
