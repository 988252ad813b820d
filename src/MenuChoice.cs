/*
 * Runs the main menu scene. Button handlers switch which menu panel is active and set stepMenu.
 * Update polls PlayerPrefs every frame and redraws from them: it slides the main buttons in or
 * out, tints the ship material, fills the track, rank, price and progress displays, and once
 * stepMenu is 8 it runs LoadZoe until a touch loads a race scene. Most buttons only write
 * PlayerPrefs, and Update reads them back on the next frame. So the saved values, not the fields,
 * decide color, money, mode, upgrades and controls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[Serializable]
public class MenuChoice : MonoBehaviour {
	public GameObject btnStart,copyRight;
	/// <summary>
	/// Main menu buttons plus the back button. Start parks them at far-off positions, and Update
	/// eases them toward on-screen or parked targets depending on stepMenu.
	/// </summary>
	public Transform guiguiMod,guiguiRace,guiguiCred,guiguiQuit,guiguiBack;
	/// <summary>
	/// Lerp factor per second. Each frame covers guiguiSpeed*deltaTime of the remaining distance,
	/// so motion slows as it nears the target; for example, 2 at 60 fps covers about 3% per frame.
	/// </summary>
	public float guiguiSpeed;
	/// <summary>
	/// Menu state read by Update and BtnBack: 0 main, 1 mode choice, 2 customise, 3 credits, 4 quit
	/// prompt, 5 color, 6 shop, 7 track choice, 8 loading.
	/// </summary>
	public int stepMenu;
	public Material coquePlayer;
	/// <summary>
	/// Codes 1 to 6 match the SetColor methods below, and 4 is the default when nothing is saved.
	/// </summary>
	public int colorPlayer;
	public Text txtRank;
	public GameObject menuRace,menuCredit,menuQuit,menuCustom,menuColor,menuShop,menuModeGame,menuErase;
	public GameObject ship;

	//Game Mode
	public int modeGame;
	/// <summary>
	/// 0 highlights the accelerometer label and 1 highlights the tactile label; BtnAccelerometer
	/// and BtnTactile write it.
	/// </summary>
	public int gamePlay;
	public Text txtTactile,txtAccelerometer;

	//Stars Race
	public Text txtStartRace;

	//Track Selection in Single Race
	public int selectTrack;
	public Text txtTrack;
	/// <summary>
	/// Holds 1 where a track may be started. Indexes 0-7 follow selectTrack, and Start rebuilds the
	/// array with 9 entries.
	/// </summary>
	public int[] unlockTrack;
	/// <summary>
	/// Entries 0-7 are the track pictures; entry 8 is shown for any locked track.
	/// </summary>
	public Sprite[] imgTrack;
	public Image imgBtnTrack;
	public Text TxtNbOfTrack;

	//Money
	public int money;
	public Text txtMoney;

	//Ship Custom
	public Text txtPriceAcc,txtPriceSpeed,txtPriceSteer;
	/// <summary>
	/// Purchase levels, kept as floats in PlayerPrefs and starting at 1. They drive both the price
	/// and the progress bar fill.
	/// </summary>
	public float nbAchatAcc,nbAchatSpeed,nbAchatSteer;
	public int priceAcc,priceSpeed,priceSteer;
	public Image progBarAcc,progBarSpeed,progBarSteer;
	public float percentAcc,percentSpeed,percentSteer;
	public Button btnAddAcc,btnAddSpeed,btnAddSteer;
	public Text txtAddAcc,txtAddSpeed,txtAddSteer;
	//Loading
	public GameObject panelLoad;
	/// <summary>
	/// Seconds spent in the loading state. Input is accepted only after it passes 2.
	/// </summary>
	public float timeOfLoad;
	public Text txtLoad;
	public Image zoeLoad;
	/// <summary>
	/// Fill amount of the loading image, bounced between 0 and 1 by LoadZoe.
	/// </summary>
	public float valueZoeLoad;
	public GameObject info01,info02;
	/// <summary>
	/// Chosen by StartRace and picks whether info01 or info02 shows during loading.
	/// </summary>
	public int chooseInfo;
	/// <summary>
	/// Saved finishing position per track, in the key order of Start; 0 means no result. The
	/// Inspector must size it to at least 8, because Start writes indexes 0-7 without creating it.
	/// </summary>
	public int[] lvlPos;

	//SFX
	public AudioSource sfxSelect,sfxCancel,sfxCancel2,sfxColor;

	//unlock track
	public int[] showUnlock;

	//cross promo
	public GameObject btnMoreGames;

	// Use this for initialization
	public virtual void Start () {
		// Hide the loading panel and the intro widgets so the menu opens in its idle state.
		panelLoad.SetActive(false);
		btnStart.SetActive(false);
		copyRight.SetActive(false);

		// These parked poses match the hide targets in Update, so on the first frames the buttons
		// fly in from far away.
		guiguiRace.transform.position = new Vector3(0.5f,180,-300);
		guiguiRace.transform.rotation = Quaternion.Euler(0,180,0);

		guiguiMod.transform.position = new Vector3(-58.7f,180,-300);
		guiguiMod.transform.rotation = Quaternion.Euler(0,160,0);

		guiguiCred.transform.position = new Vector3(49f,180,-300);
		guiguiCred.transform.rotation = Quaternion.Euler(0,200,0);

		guiguiQuit.transform.position = new Vector3(-60f,180,-300);
		guiguiQuit.transform.rotation = Quaternion.Euler(0,160,0);

		guiguiBack.transform.position = new Vector3(-430,4.77f,-251.6f);
		guiguiBack.transform.rotation = Quaternion.Euler(0,138.55f,0);

		menuRace.SetActive(false);
		menuColor.SetActive(false);
		menuCredit.SetActive(false);
		menuQuit.SetActive(false);

		btnMoreGames.SetActive(false);

		//position du joueur
		if(PlayerPrefs.HasKey("posLvlNeige")){
			lvlPos[0] = PlayerPrefs.GetInt ("posLvlNeige");
		}

		if(PlayerPrefs.HasKey("posLvlVille")){
			lvlPos[1] = PlayerPrefs.GetInt ("posLvlVille");
		}

		if(PlayerPrefs.HasKey("posLvlMer")){
			lvlPos[2] = PlayerPrefs.GetInt ("posLvlMer");
		}

		if(PlayerPrefs.HasKey("posLvlCanyon")){
			lvlPos[3] = PlayerPrefs.GetInt ("posLvlCanyon");
		}

		if(PlayerPrefs.HasKey("posLvlGrotte")){
			lvlPos[4] = PlayerPrefs.GetInt ("posLvlGrotte");
		}

		if(PlayerPrefs.HasKey("posLvlVolcan")){
			lvlPos[5] = PlayerPrefs.GetInt ("posLvlVolcan");
		}

		if(PlayerPrefs.HasKey("posLvlAir")){
			lvlPos[6] = PlayerPrefs.GetInt ("posLvlAir");
		}

		if(PlayerPrefs.HasKey("posLvlEspace")){
			lvlPos[7] = PlayerPrefs.GetInt ("posLvlEspace");
		}

		//unlock track
		unlockTrack = new int[9];

		//unlock by default
		unlockTrack[0] = 1;
		//Neige
		if( lvlPos[0] > 0 && lvlPos[0] <= 3){
			unlockTrack[1] = 1;
		}
		//ville
		if( lvlPos[1] > 0 && lvlPos[1] <= 3){
			unlockTrack[2] = 1;
		}
		//mer
		if( lvlPos[2] > 0 && lvlPos[2] <= 3){
			unlockTrack[3] = 1;
		}
		//canyon
		if( lvlPos[3] > 0 && lvlPos[3] <= 3){
			unlockTrack[4] = 1;
		}
		//grotte
		if( lvlPos[4] > 0 && lvlPos[4] <= 3){
			unlockTrack[5] = 1;
		}
		//volcan
		if( lvlPos[5] > 0 && lvlPos[5] <= 3){
			unlockTrack[6] = 1;
		}
		//air
		if( lvlPos[6] > 0 && lvlPos[6] <= 3){
			unlockTrack[7] = 1;
		}
		//espace
		if( lvlPos[7] > 0 && lvlPos[7] <= 3){
			unlockTrack[8] = 1;
		}


		//money
		if(PlayerPrefs.HasKey("money")){
			money = PlayerPrefs.GetInt ("money");
		}else{
			money = 0;
		}
		
		//player color
		if(PlayerPrefs.HasKey("colorPlayer")){
			colorPlayer = PlayerPrefs.GetInt ("colorPlayer");
		}else{
			colorPlayer = 4;//black player by default
		}
	}

	// Update is called once per frame
	public virtual void Update () {
		//player color
		if(PlayerPrefs.HasKey("colorPlayer")){
			colorPlayer = PlayerPrefs.GetInt ("colorPlayer");
		}else{
			colorPlayer = 4;//black player by default
		}

		// On the main screen the four buttons ease into view, the back button eases back to its
		// parked pose, and the extra games button is shown.
		if(stepMenu == 0){
			guiguiMod.transform.position = Vector3.Lerp(guiguiMod.transform.position, new Vector3(-0.84f,0.02f,-1.56f), guiguiSpeed*Time.deltaTime);
			guiguiRace.transform.position = Vector3.Lerp(guiguiRace.transform.position, new Vector3(-0.75f,0.49f,-1.56f), guiguiSpeed*Time.deltaTime);
			guiguiCred.transform.position = Vector3.Lerp(guiguiCred.transform.position, new Vector3(0.75f,0.5f,-1.56f), guiguiSpeed*Time.deltaTime);
			guiguiQuit.transform.position = Vector3.Lerp(guiguiQuit.transform.position, new Vector3(0.84f,0.02f,-1.56f), guiguiSpeed*Time.deltaTime);

			guiguiMod.transform.rotation = Quaternion.Lerp(guiguiMod.transform.rotation, Quaternion.Euler(0,160,0), guiguiSpeed*Time.deltaTime);
			guiguiRace.transform.rotation = Quaternion.Lerp(guiguiRace.transform.rotation, Quaternion.Euler(0,160,0), guiguiSpeed*Time.deltaTime);
			guiguiCred.transform.rotation = Quaternion.Lerp(guiguiCred.transform.rotation, Quaternion.Euler(0,-160,0), guiguiSpeed*Time.deltaTime);
			guiguiQuit.transform.rotation = Quaternion.Lerp(guiguiQuit.transform.rotation, Quaternion.Euler(0,200,0), guiguiSpeed*Time.deltaTime);

			//cache le bouton back
			guiguiBack.transform.position = Vector3.Lerp(guiguiBack.transform.position, new Vector3(-430,4.77f,-251.6f), guiguiSpeed*Time.deltaTime);
			guiguiBack.transform.rotation = Quaternion.Lerp(guiguiBack.transform.rotation, Quaternion.Euler(0,138.55f,0), guiguiSpeed*Time.deltaTime);
			
			btnMoreGames.SetActive(true);
		}else{
			// In any submenu the back button comes in three times faster, while the main buttons
			// return to the poses Start gave them.
			guiguiBack.transform.position = Vector3.Lerp(guiguiBack.transform.position, new Vector3(-0.84f,0.02f,-1.56f), guiguiSpeed*3*Time.deltaTime);
			guiguiBack.transform.rotation = Quaternion.Lerp(guiguiBack.transform.rotation, Quaternion.Euler(0,138.55f,0), guiguiSpeed*Time.deltaTime);

			//cache le bouton start
			guiguiMod.transform.position = Vector3.Lerp(guiguiMod.transform.position, new Vector3(-58.7f,180,-300), guiguiSpeed*Time.deltaTime);
			guiguiRace.transform.position = Vector3.Lerp(guiguiRace.transform.position, new Vector3(0.5f,180,-300), guiguiSpeed*Time.deltaTime);
			guiguiCred.transform.position = Vector3.Lerp(guiguiCred.transform.position, new Vector3(49f,180,-300), guiguiSpeed*Time.deltaTime);
			guiguiQuit.transform.position = Vector3.Lerp(guiguiQuit.transform.position, new Vector3(-60f,180,-300), guiguiSpeed*Time.deltaTime);
			
			btnMoreGames.SetActive(false);
		}

		// The ship spins through RotateObj only in the color menu; elsewhere it is eased back to
		// face 180 degrees.
		if(stepMenu == 5){
			ship.GetComponent<RotateObj>().enabled = true;
		}else{
			ship.GetComponent<RotateObj>().enabled = false;
			ship.transform.rotation = Quaternion.Lerp(ship.transform.rotation, Quaternion.Euler(0,180,0), guiguiSpeed*Time.deltaTime);
		}

		// Tints the shared material, so every renderer using coquePlayer changes color.
		switch(colorPlayer){
			// Code 0 only remaps the field to 4, and the material keeps its previous color for
			// this frame. None of the SetColor methods write 0.
			case 0:
			colorPlayer = 4;
			break;
			case 1:
			coquePlayer.color = new Color(0.59f, 0.59f, 0.59f, 1);
			break;
			case 2:
			coquePlayer.color = new Color(0.16f, 0.09f, 0.37f, 1);
			break;
			case 3:
			coquePlayer.color = new Color(0.4f, 0.09f, 0.09f, 1);
			break;
			case 4:
			coquePlayer.color = new Color(0.1f, 0.1f, 0.1f, 1);
			break;
			case 5:
			coquePlayer.color = new Color(0.58f, 0.52f, 0.25f, 1);
			break;
			case 6:
			coquePlayer.color = new Color(0.0862f, 0.302f, 0.0313f, 1);
			break;
		}

		// Keeps modeGame in step with what BtnSingleRace or BtnCup saved.
		if(PlayerPrefs.HasKey("modeGame")){
			modeGame = PlayerPrefs.GetInt("modeGame");
		}

		// The lock message is written first. The switch below overwrites the text only for
		// unlocked tracks, so a locked track keeps the message while still showing its rank.
		if(unlockTrack[selectTrack] == 0){
			txtTrack.text = "To unlock this track, you need to finish this track in cup mode at least 3rd";
			imgBtnTrack.sprite = imgTrack[8];
		}

		// Shown one-based; for example, selectTrack 2 displays "3/ 8".
		TxtNbOfTrack.text = (selectTrack+1) + "/ 8\n" + "Touch the picture to start the race";

		switch(selectTrack){
			case 0:
			txtTrack.text = "Snow Ring";
			imgBtnTrack.sprite = imgTrack[0];
			// GetInt returns 0 for a missing key, so a track with no result shows "Pos---".
			if(PlayerPrefs.GetInt ("posLvlNeige") != 0){
				txtRank.text = "Pos" + PlayerPrefs.GetInt("posLvlNeige");
			} else {
				txtRank.text = "Pos---";
			}
			break;
			case 1:
			if(unlockTrack[selectTrack] == 1){
				txtTrack.text = "City";
				imgBtnTrack.sprite = imgTrack[1];
			}else{
				imgBtnTrack.sprite = imgTrack[8];
			}
			if(PlayerPrefs.GetInt ("posLvlVille") != 0){
				txtRank.text = "Pos" + PlayerPrefs.GetInt("posLvlVille");
			} else {
				txtRank.text = "Pos---";
			}
			break;
			case 2:
			if(unlockTrack[selectTrack] == 1){
				txtTrack.text = "Sea";
				imgBtnTrack.sprite = imgTrack[2];
			}else{
				imgBtnTrack.sprite = imgTrack[8];
			}
			if(PlayerPrefs.GetInt ("posLvlMer") != 0){
				txtRank.text = "Pos" + PlayerPrefs.GetInt("posLvlMer");
			} else {
				txtRank.text = "Pos---";
			}
			break;
			case 3:
			if(unlockTrack[selectTrack] == 1){
				txtTrack.text = "Canyon";
				imgBtnTrack.sprite = imgTrack[3];
			}else{
				imgBtnTrack.sprite = imgTrack[8];
			}
			if(PlayerPrefs.GetInt ("posLvlCanyon") != 0){
				txtRank.text = "Pos" + PlayerPrefs.GetInt("posLvlCanyon");
			} else {
				txtRank.text = "Pos---";
			}
			break;
			case 4:
			if(unlockTrack[selectTrack] == 1){
				txtTrack.text = "Cave";
				imgBtnTrack.sprite = imgTrack[4];
			}else{
				imgBtnTrack.sprite = imgTrack[8];
			}
			if(PlayerPrefs.GetInt ("posLvlGrotte") != 0){
				txtRank.text = "Pos" + PlayerPrefs.GetInt("posLvlGrotte");
			} else {
				txtRank.text = "Pos---";
			}
			break;
			case 5:
			if(unlockTrack[selectTrack] == 1){
				txtTrack.text = "Volcano";
				imgBtnTrack.sprite = imgTrack[5];
			}else{
				imgBtnTrack.sprite = imgTrack[8];
			}
			if(PlayerPrefs.GetInt ("posLvlVolcan") != 0){
				txtRank.text = "Pos" + PlayerPrefs.GetInt("posLvlVolcan");
			} else {
				txtRank.text = "Pos---";
			}
			break;
			case 6:
			if(unlockTrack[selectTrack] == 1){
				txtTrack.text = "Air";
				imgBtnTrack.sprite = imgTrack[6];
			}else{
				imgBtnTrack.sprite = imgTrack[8];
			}
			if(PlayerPrefs.GetInt ("posLvlAir") != 0){
				txtRank.text = "Pos" + PlayerPrefs.GetInt("posLvlAir");
			} else {
				txtRank.text = "Pos---";
			}
			break;
			case 7:
			if(unlockTrack[selectTrack] == 1){
				txtTrack.text = "Space";
				imgBtnTrack.sprite = imgTrack[7];
			}else{
				imgBtnTrack.sprite = imgTrack[8];
			}
			if(PlayerPrefs.GetInt ("posLvlEspace") != 0){
				txtRank.text = "Pos" + PlayerPrefs.GetInt("posLvlEspace");
			} else {
				txtRank.text = "Pos---";
			}
			break;
		}
		//money
		if(PlayerPrefs.HasKey("money")){
			money = PlayerPrefs.GetInt ("money");
		}
		txtMoney.text = "You have : " + money;

		//prix des shémas
		if(PlayerPrefs.HasKey("nbAchatAcc")){
			nbAchatAcc = PlayerPrefs.GetFloat ("nbAchatAcc");
		}else{
			nbAchatAcc = 1;
		}

		if(PlayerPrefs.HasKey("nbAchatSpeed")){
			nbAchatSpeed = PlayerPrefs.GetFloat ("nbAchatSpeed");
		}else{
			nbAchatSpeed = 1;
		}

		if(PlayerPrefs.HasKey("nbAchatSteer")){
			nbAchatSteer = PlayerPrefs.GetFloat ("nbAchatSteer");
		}else{
			nbAchatSteer = 1;
		}

		// Price scales with the level: level 1 costs 200 and level 3 costs 600. The cast truncates
		// the float product.
		priceAcc = (int)(200 * nbAchatAcc);
		priceSpeed = (int)( 200 * nbAchatSpeed);
		priceSteer = (int)( 200 * nbAchatSteer);
		txtPriceAcc.text = string.Empty + priceAcc;
		txtPriceSpeed.text = string.Empty + priceSpeed;
		txtPriceSteer.text = string.Empty + priceSteer;

		// Level 1 fills a tenth of the bar and level 10 fills all of it.
		percentAcc = nbAchatAcc / 10; 
		percentSpeed = nbAchatSpeed / 10;
		percentSteer = nbAchatSteer / 10;
		progBarAcc.fillAmount = percentAcc;
		progBarSpeed.fillAmount = percentSpeed;
		progBarSteer.fillAmount = percentSteer;

		// At level 10 the fraction reaches 1. The Button component is disabled and the price text
		// reads Complete, so at most nine purchases are offered.
		if(percentAcc < 1){
			btnAddAcc.enabled = true;
			txtAddAcc.text = "+";
		}else{
			btnAddAcc.enabled = false;
			txtAddAcc.text = string.Empty;
			txtPriceAcc.text = "Complete";
		}

		if(percentSpeed < 1){
			btnAddSpeed.enabled = true;
			txtAddSpeed.text = "+";
		}else{
			btnAddSpeed.enabled = false;
			txtAddSpeed.text = string.Empty;
			txtPriceSpeed.text = "Complete";
		}

		if(percentSteer < 1){
			btnAddSteer.enabled = true;
			txtAddSteer.text = "+";
		}else{
			btnAddSteer.enabled = false;
			txtAddSteer.text = string.Empty;
			txtPriceSteer.text = "Complete";
		}

		// The cap applies after the money text has been drawn and is not saved; the next frame
		// reloads money from PlayerPrefs when the key exists.
		if(money >= 99999) money = 99999;

		// Defaults to 0, so the accelerometer label is highlighted until a choice is saved.
		if(PlayerPrefs.HasKey("gamePlay")){
			gamePlay = PlayerPrefs.GetInt("gamePlay");
		}else{
			gamePlay = 0;
		}

		//txt btn accelerom
		if(gamePlay == 0){
			txtAccelerometer.color = Color.green;
			txtTactile.color = Color.white;
		}else{
			txtAccelerometer.color = Color.white;
			txtTactile.color = Color.green;
		}

		// From here on, every frame runs the loading step until a scene is loaded.
		if(stepMenu == 8){
			LoadZoe();
		}
	}

	//BTN RACE
	public virtual void BtnRace(){
		// Opens the race mode choice (single race or cup) and hides every other panel.
		menuRace.SetActive(false);
		menuCredit.SetActive(false);
		menuColor.SetActive(false);
		menuQuit.SetActive(false);
		menuCustom.SetActive(false);
		menuModeGame.SetActive(true);
		menuErase.SetActive(false);
		stepMenu = 1;
		sfxSelect.Play ();
	}

	//BTN MOD
	public virtual void BtnMod(){
		menuRace.SetActive(false);
		menuCredit.SetActive(false);
		menuColor.SetActive(false);
		menuQuit.SetActive(false);
		// Opens the customise panel, from which BtnChangeColor and BtnShop lead to states 5 and 6.
		menuCustom.SetActive(true);
		menuShop.SetActive(false);
		menuColor.SetActive(false);
		menuModeGame.SetActive(false);
		menuErase.SetActive(false);
		stepMenu = 2;
		sfxSelect.Play ();
	}

	//BTN CRED
	public virtual void BtnCredit(){
		menuRace.SetActive(false);
		menuCredit.SetActive(true);
		menuColor.SetActive(false);
		menuQuit.SetActive(false);
		menuCustom.SetActive(false);
		menuShop.SetActive(false);
		menuColor.SetActive(false);
		menuModeGame.SetActive(false);
		menuErase.SetActive(false);
		stepMenu = 3;
		sfxSelect.Play ();
	}

	//BTN QUIT
	public virtual void BtnQuit(){
		menuRace.SetActive(false);
		menuCredit.SetActive(false);
		menuColor.SetActive(false);
		menuQuit.SetActive(true);
		menuCustom.SetActive(false);
		menuShop.SetActive(false);
		menuColor.SetActive(false);
		menuModeGame.SetActive(false);
		menuErase.SetActive(false);
		stepMenu = 4;
		sfxSelect.Play ();
	}

	//YES QUIT
	public virtual void YesQuit(){
		menuRace.SetActive(false);
		menuCredit.SetActive(false);
		menuColor.SetActive(false);
		menuQuit.SetActive(false);
		menuCustom.SetActive(false);
		menuShop.SetActive(false);
		menuColor.SetActive(false);
		menuModeGame.SetActive(false);
		menuErase.SetActive(false);
		Application.Quit();
		sfxSelect.Play ();
	}

	//NO QUIT
	public virtual void NoQuit(){
		menuRace.SetActive(false);
		menuCredit.SetActive(false);
		menuColor.SetActive(false);
		menuQuit.SetActive(false);
		menuCustom.SetActive(false);
		menuShop.SetActive(false);
		menuColor.SetActive(false);
		menuModeGame.SetActive(false);
		menuErase.SetActive(false);
		stepMenu = 0;
		sfxSelect.Play ();
	}

	//BTN BACK
	public virtual void BtnBack(){
		menuRace.SetActive(false);
		menuCredit.SetActive(false);
		menuColor.SetActive(false);
		menuQuit.SetActive(false);
		menuCustom.SetActive(false);
		menuShop.SetActive(false);
		menuColor.SetActive(false);
		menuModeGame.SetActive(false);
		menuErase.SetActive(false);

		// The order matters. This first test catches every state except 5, 6 and 7 and sends it to
		// 0, which the later tests never match. If the state-5/6 block ran first, its new value 2
		// would then be reset to 0 here.
		if(stepMenu != 5 && stepMenu != 6 && stepMenu != 7){
			stepMenu = 0;
			sfxCancel.Play ();
		}

		// Back from the color or shop panels returns to the customise panel (state 2) with the
		// second cancel sound.
		if(stepMenu == 5 || stepMenu == 6){
			stepMenu = 2;
			menuRace.SetActive(false);
			menuCredit.SetActive(false);
			menuColor.SetActive(false);
			menuQuit.SetActive(false);
			menuCustom.SetActive(true);
			menuShop.SetActive(false);
			menuColor.SetActive(false);
			menuModeGame.SetActive(false);
			menuErase.SetActive(false);
			sfxCancel2.Play ();
		}

		// Back from the track choice returns to the mode choice (state 1).
		if(stepMenu == 7){
			menuRace.SetActive(false);
			menuCredit.SetActive(false);
			menuColor.SetActive(false);
			menuQuit.SetActive(false);
			menuCustom.SetActive(false);
			menuModeGame.SetActive(true);
			menuErase.SetActive(false);

			stepMenu = 1;
			sfxCancel.Play ();
		}
	}

	//BTN CHANGE COLOR
	public virtual void BtnChangeColor(){
		menuRace.SetActive(false);
		menuCredit.SetActive(false);
		menuColor.SetActive(false);
		menuQuit.SetActive(false);
		menuCustom.SetActive(false);
		menuColor.SetActive(true);
		menuShop.SetActive(false);
		menuModeGame.SetActive(false);
		menuErase.SetActive(false);
		stepMenu = 5;
		sfxSelect.Play ();
	}

	//BTN SHOP
	public virtual void BtnShop(){
		menuRace.SetActive(false);
		menuCredit.SetActive(false);
		menuColor.SetActive(false);
		menuQuit.SetActive(false);
		menuCustom.SetActive(false);
		menuShop.SetActive(true);
		menuColor.SetActive(false);
		menuModeGame.SetActive(false);
		menuErase.SetActive(false);
		stepMenu = 6;
		sfxSelect.Play ();
	}

	//TYPE OF RACE
	public virtual void BtnSingleRace(){
		// Opens the track choice (state 7) and saves single race mode, which LoadZoe uses to load
		// the selected track.
		menuRace.SetActive(true);
		menuCredit.SetActive(false);
		menuColor.SetActive(false);
		menuQuit.SetActive(false);
		menuCustom.SetActive(false);
		menuModeGame.SetActive(false);
		menuErase.SetActive(false);
		stepMenu = 7;
		modeGame = 1;
		PlayerPrefs.SetInt("modeGame",modeGame);
		sfxSelect.Play ();
	}

	public virtual void BtnCup(){
		// Cup mode skips the track choice and goes straight to loading (state 8). LoadZoe then
		// loads scene 2 whatever selectTrack is.
		modeGame = 2;
		PlayerPrefs.SetInt("modeGame",modeGame);
		stepMenu = 8;
		sfxSelect.Play ();
	}

	//COLOR PLAYER

	public virtual void SetColorWhite(){
		// The color methods write only PlayerPrefs; Update reads the code back and tints the
		// material on the next frame.
		PlayerPrefs.SetInt ("colorPlayer", 1);
		sfxColor.Play ();
	}
	public virtual void SetColorBlue(){
		PlayerPrefs.SetInt ("colorPlayer", 2);
		sfxColor.Play ();
	}
	public virtual void SetColorRed(){
		PlayerPrefs.SetInt ("colorPlayer", 3);
		sfxColor.Play ();
	}
	public virtual void SetColorBlack(){
		PlayerPrefs.SetInt ("colorPlayer", 4);
		sfxColor.Play ();
	}
	public virtual void SetColorYellow(){
		PlayerPrefs.SetInt ("colorPlayer", 5);
		sfxColor.Play ();
	}
	public virtual void SetColorGreen(){
		PlayerPrefs.SetInt ("colorPlayer", 6);
		sfxColor.Play ();
	}

	public virtual void StartRace(){
		// Flushes pending PlayerPrefs writes, such as the mode and color, to storage before a
		// scene may load.
		PlayerPrefs.Save();
		// A locked track stays on the track choice.
		if(unlockTrack[selectTrack] == 1) stepMenu = 8;
		// The integer overload excludes the upper bound, so the result is 0 or 1.
		chooseInfo = UnityEngine.Random.Range (0,2);
		sfxSelect.Play ();
	}

	//change selection track
	public virtual void NextTrack(){
		// Wraps forward, so 7 goes to 8 and then back to 0.
		selectTrack++;
		if(selectTrack > 7) selectTrack = 0;
		if(selectTrack < 0) selectTrack = 7;
		sfxSelect.Play ();
	}

	public virtual void PreviousTrack(){
		// Wraps backward, so 0 goes to -1 and then to 7.
		selectTrack--;
		if(selectTrack > 7) selectTrack = 0;
		if(selectTrack < 0) selectTrack = 7;
		sfxSelect.Play ();
	}


	//btn choose ship
	public virtual void GoToCustomShip(){
		// Only changes the state, which hides the main buttons; no panel is toggled here.
		stepMenu = 2;
		sfxSelect.Play ();
	}

	//btn buy
	public virtual void BuyAcc(){
		// Buys only when affordable. For example, with 500 money and a price of 200, money drops
		// to 300 and the level becomes 2. Update then computes the next price of 400 from the
		// saved level.
		if(money >= priceAcc){
			nbAchatAcc += 1;
			money -= priceAcc;
			PlayerPrefs.SetInt("money", money);
			PlayerPrefs.SetFloat("nbAchatAcc", nbAchatAcc);
			PlayerPrefs.Save();
			sfxSelect.Play ();
		}
	}

	public virtual void BuySpeed(){
		if(money >= priceSpeed){
			nbAchatSpeed += 1;
			money -= priceSpeed;
			PlayerPrefs.SetInt("money", money);
			PlayerPrefs.SetFloat("nbAchatSpeed", nbAchatSpeed);
			PlayerPrefs.Save();
			sfxSelect.Play ();
		}
	}

	public virtual void BuySteer(){
		if(money >= priceSteer){
			nbAchatSteer += 1;
			money -= priceSteer;
			PlayerPrefs.SetInt("money", money);
			PlayerPrefs.SetFloat("nbAchatSteer", nbAchatSteer);
			PlayerPrefs.Save();
			sfxSelect.Play ();
		}
	}

	//erase
	public virtual void BtnErase(){
		// Shows the confirmation panel in place of the shop; btnYesErase or NoErase closes it.
		menuErase.SetActive(true);
		menuShop.SetActive(false);
		sfxSelect.Play ();
	}

	public virtual void btnYesErase(){
		// Removes every saved key, including money, positions, upgrades, color, mode and controls.
		// On the next frame Update falls back to its defaults for each.
		PlayerPrefs.DeleteAll();
		menuShop.SetActive(true);
		menuErase.SetActive(false);

		//money
		if(PlayerPrefs.HasKey("money")){
			money = PlayerPrefs.GetInt ("money");
		}else{
			money = 0;
		}

		//position du joueur
		if(PlayerPrefs.HasKey("posLvlNeige")){
			// After DeleteAll no key remains, so each of these tests takes its else branch.
			// Entries 1-8 become 0, which relocks every track but the first.
			unlockTrack[1] = PlayerPrefs.GetInt ("posLvlNeige");
		}else{
			unlockTrack[1] = 0;
		}
		
		if(PlayerPrefs.HasKey("posLvlVille")){
			unlockTrack[2] = PlayerPrefs.GetInt ("posLvlVille");
		}else{
			unlockTrack[2] = 0;
		}
		
		if(PlayerPrefs.HasKey("posLvlMer")){
			unlockTrack[3] = PlayerPrefs.GetInt ("posLvlMer");
		}else{
			unlockTrack[3] = 0;
		}
		
		if(PlayerPrefs.HasKey("posLvlCanyon")){
			unlockTrack[4] = PlayerPrefs.GetInt ("posLvlCanyon");
		}else{
			unlockTrack[4] = 0;
		}
		
		if(PlayerPrefs.HasKey("posLvlGrotte")){
			unlockTrack[5] = PlayerPrefs.GetInt ("posLvlGrotte");
		}else{
			unlockTrack[5] = 0;
		}
		
		if(PlayerPrefs.HasKey("posLvlVolcan")){
			unlockTrack[6] = PlayerPrefs.GetInt ("posLvlVolcan");
		}else{
			unlockTrack[6] = 0;
		}
		
		if(PlayerPrefs.HasKey("posLvlAir")){
			unlockTrack[7] = PlayerPrefs.GetInt ("posLvlAir");
		}else{
			unlockTrack[7] = 0;
		}
		
		if(PlayerPrefs.HasKey("posLvlEspace")){
			unlockTrack[8] = PlayerPrefs.GetInt ("posLvlEspace");
		}else{
			unlockTrack[8] = 0;
		}
		sfxSelect.Play ();
	}

	public virtual void NoErase(){
		menuShop.SetActive(true);
		menuErase.SetActive(false);
		sfxSelect.Play ();
	}

	// game play

	public virtual void BtnTactile(){
		// Saves right away, so the control choice survives even without a later Save.
		gamePlay = 1;
		PlayerPrefs.SetInt("gamePlay", gamePlay);
		PlayerPrefs.Save();
		sfxSelect.Play ();
	}
	
	public virtual void BtnAccelerometer(){
		gamePlay = 0;
		PlayerPrefs.SetInt("gamePlay", gamePlay);
		PlayerPrefs.Save();
		sfxSelect.Play ();
	}

	//loading
	public virtual void LoadZoe(){
		// Shows one of two info panels, as picked by StartRace.
		if(chooseInfo == 0){
			info01.SetActive(true);
			info02.SetActive(false);
		}else{
			info01.SetActive(false);
			info02.SetActive(true);
		}

		// Applies the fill computed on the previous frame before stepping it.
		zoeLoad.fillAmount = valueZoeLoad;
		timeOfLoad += 1*Time.deltaTime;

		if(timeOfLoad > 2){
			txtLoad.text = "Touch the the screen to continue\t";
		}else{
			txtLoad.text = "Loading, please wait...";
		}

		// The fill moves toward 0 while fillOrigin is 0 and toward 1 while it is 1. It flips at
		// each end, so the image sweeps back and forth about once per second each way.
		if(zoeLoad.fillOrigin == 0){
			valueZoeLoad -= 1 * Time.deltaTime;
		}
		if(zoeLoad.fillOrigin == 1){
			valueZoeLoad += 1 * Time.deltaTime;
		}
		if(zoeLoad.fillOrigin == 0 && valueZoeLoad <= 0){
			zoeLoad.fillOrigin = 1;
		}
		if(zoeLoad.fillOrigin == 1 && valueZoeLoad >= 1){
			zoeLoad.fillOrigin = 0;
		}

		// In single race the scene index is selectTrack + 2; for example, track 3 loads scene 5. A
		// locked track leaves the panel hidden and loads nothing.
		if(modeGame == 1){

			switch(selectTrack){
				case 0:
				if(unlockTrack[0] == 1){
					panelLoad.SetActive(true);
					if(timeOfLoad > 2){
						// A held mouse button or the Fire1 input both count as the touch that
						// continues.
						if ( (Input.GetMouseButton(0) || Input.GetButton("Fire1")) ) {
						   Application.LoadLevel(2);
						}
					}
				}
				break;
				case 1:
				if(unlockTrack[1] == 1){
					panelLoad.SetActive(true);
					if(timeOfLoad > 2){
						if ( (Input.GetMouseButton(0) || Input.GetButton("Fire1")) ) {
						   Application.LoadLevel(3);
						}
					}
				}
				break;
				case 2:
				if(unlockTrack[2] == 1){
					panelLoad.SetActive(true);
					if(timeOfLoad > 2){
						if ( (Input.GetMouseButton(0) || Input.GetButton("Fire1")) ) {
						   Application.LoadLevel(4);
						}
					}
				}
				break;
				case 3:
				if(unlockTrack[3] == 1){
					panelLoad.SetActive(true);
					if(timeOfLoad > 2){
						if ( (Input.GetMouseButton(0) || Input.GetButton("Fire1")) ) {
						   Application.LoadLevel(5);
						}
					}
				}
				break;
				case 4:
				if(unlockTrack[4] == 1){
					panelLoad.SetActive(true);
					if(timeOfLoad > 2){
						if ( (Input.GetMouseButton(0) || Input.GetButton("Fire1")) ) {
						   Application.LoadLevel(6);
						}
					}
				}
				break;
				case 5:
				if(unlockTrack[5] == 1){
					panelLoad.SetActive(true);
					if(timeOfLoad > 2){
						if ( (Input.GetMouseButton(0) || Input.GetButton("Fire1")) ) {
						   Application.LoadLevel(7);
						}
					}
				}
				break;
				case 6:
				if(unlockTrack[6] == 1){
					panelLoad.SetActive(true);
					if(timeOfLoad > 2){
						if ( (Input.GetMouseButton(0) || Input.GetButton("Fire1")) ) {
						   Application.LoadLevel(8);
						}
					}
				}
				break;
				case 7:
				if(unlockTrack[7] == 1){
					panelLoad.SetActive(true);
					if(timeOfLoad > 2){
						if ( (Input.GetMouseButton(0) || Input.GetButton("Fire1")) ) {
						   Application.LoadLevel(9);
						}
					}
				}
				break;
			}
		}else{
			// Any mode other than single race shows the panel and, after 2 seconds and a touch,
			// loads scene 2.
			panelLoad.SetActive(true);
			if(timeOfLoad > 2){
				panelLoad.SetActive(true);
				if ( (Input.GetMouseButton(0) || Input.GetButton("Fire1")) ) {
				   Application.LoadLevel(2);
				}
			}
		}
	}

	//cross promo
	public virtual void MoreGames(){
		// Opens an external store search page in the platform's URL handler.
		Application.OpenURL("https://play.google.com/store/search?q=galvivo");
	}
}
