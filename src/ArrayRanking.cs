/*
 * Shows the saved finishing position for eight tracks and loads a track or the menu after a short
 * loading screen. Start reads one PlayerPrefs key per track into lvlPos and writes a text list,
 * showing "---" for tracks with no stored position. The Retry buttons and Menu open the loading
 * panel. They record the target either as a track index in id or by activating imgMenu. Update
 * then fades the music, hides the ranking panel and loads the chosen scene once two seconds have
 * passed.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

[Serializable]
public class ArrayRanking : MonoBehaviour
{	
	public Text txtRank;
	public int[] lvlPos;
	public string[] txtLvlPos;
	public Image img;
	public Sprite[] sprites;
	public int id;
	public Text txtLoad;
	public GameObject panelLoad;
	public GameObject imgMenu;
	public float tps;
	public GameObject panelRanking;
	public AudioSource sfxSelect;
	public AudioSource bgm;
	
	public virtual void  Start()
	{
		panelLoad.SetActive(false);		
		// Index order matches the text list below: 0 is Snow through 7, which is Space.
		lvlPos = new int[8];
		txtLvlPos = new string[8];
		
		if (PlayerPrefs.HasKey("posLvlNeige")) lvlPos[0] = PlayerPrefs.GetInt("posLvlNeige");
		if (PlayerPrefs.HasKey("posLvlVille")) lvlPos[1] = PlayerPrefs.GetInt("posLvlVille");
		if (PlayerPrefs.HasKey("posLvlMer")) lvlPos[2] = PlayerPrefs.GetInt("posLvlMer");
		if (PlayerPrefs.HasKey("posLvlCanyon")) lvlPos[3] = PlayerPrefs.GetInt("posLvlCanyon");
		if (PlayerPrefs.HasKey("posLvlGrotte")) lvlPos[4] = PlayerPrefs.GetInt("posLvlGrotte");
		if (PlayerPrefs.HasKey("posLvlVolcan")) lvlPos[5] = PlayerPrefs.GetInt("posLvlVolcan");
		if (PlayerPrefs.HasKey("posLvlAir")) lvlPos[6] = PlayerPrefs.GetInt("posLvlAir");
		if (PlayerPrefs.HasKey("posLvlEspace")) lvlPos[7] = PlayerPrefs.GetInt("posLvlEspace");
		for (var i = 0; i < lvlPos.Length; i++)
		{ 
			// A stored 0 and a missing key both read as 0 and display as "---".
			if (lvlPos[i] != 0) txtLvlPos[i] = string.Empty + lvlPos[i];
			else txtLvlPos[i] = "---";
		}
		txtRank.text = "01 - Snow : " + txtLvlPos[0] + "\n" + "02 - Town : " + txtLvlPos[1] + "\n" + "03 - Sea : " + txtLvlPos[2] + "\n" + "04 - Canyon : " + txtLvlPos[3] + "\n" + "05 - Cave : " + txtLvlPos[4] + "\n" + "06 - Volcano : " + txtLvlPos[5] + "\n" + "07 - Air : " + txtLvlPos[6] + "\n" + "08 - Space : " + txtLvlPos[7];
	}
	
	public virtual void  Update()
	{
		img.sprite = sprites[id];
		if (id >= sprites.Length) id = 0;
		if (panelLoad.activeSelf == true)
		{
			// Volume drops by 1 per second, so a full volume of 1 fades out in about one second of
			// the two-second wait.
			if (bgm.volume > 0)bgm.volume -= 1 * Time.deltaTime;
			panelRanking.SetActive(false);
			tps += 1 * Time.deltaTime;
			if (tps >= 2)
			{
				// The menu image takes priority: when it is active, scene 1 loads and the track
				// switch is skipped.
				if (imgMenu.activeSelf == true)Application.LoadLevel(1);
				if (!imgMenu.activeSelf)
				{
					// The scene index is id + 2, for example id 3 (Canyon) loads scene 5.
					switch (id)
					{
					case 0:
						Application.LoadLevel(2);
						break;
					case 1:
						Application.LoadLevel(3);
						break;
					case 2:
						Application.LoadLevel(4);
						break;
					case 3:
						Application.LoadLevel(5);
						break;
					case 4:
						Application.LoadLevel(6);
						break;
					case 5:
						Application.LoadLevel(7);
						break;
					case 6:
						Application.LoadLevel(8);
						break;
					case 7:
						Application.LoadLevel(9);
						break;					
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Each RetryNN sets the track index and label. Activating the load panel starts the Update
	/// countdown, and hiding imgMenu routes it to a track.
	/// </summary>
	public virtual void  Retry01()
	{
		panelLoad.SetActive(true);
		imgMenu.SetActive(false);
		txtLoad.text = "Snow";
		id = 0;
		sfxSelect.Play();
	}
	public virtual void  Retry02()
	{
		panelLoad.SetActive(true);
		imgMenu.SetActive(false);
		id = 1;
		txtLoad.text = "Town";
		sfxSelect.Play();
	}
	public virtual void  Retry03()
	{
		panelLoad.SetActive(true);
		imgMenu.SetActive(false);
		id = 2;
		txtLoad.text = "Sea";
		sfxSelect.Play();
	}
	public virtual void  Retry04()
	{
		panelLoad.SetActive(true);
		imgMenu.SetActive(false);
		id = 3;
		txtLoad.text = "Canyon";
		sfxSelect.Play();
	}
	public virtual void  Retry05()
	{
		panelLoad.SetActive(true);
		imgMenu.SetActive(false);
		id = 4;
		txtLoad.text = "Cave";
		sfxSelect.Play();
	}
	public virtual void  Retry06()
	{
		panelLoad.SetActive(true);
		imgMenu.SetActive(false);
		id = 5;
		txtLoad.text = "Volcano";
		sfxSelect.Play();
	}
	public virtual void  Retry07()
	{
		panelLoad.SetActive(true);
		imgMenu.SetActive(false);
		id = 6;
		txtLoad.text = "Air";
		sfxSelect.Play();
	}
	public virtual void  Retry08()
	{
		panelLoad.SetActive(true);
		imgMenu.SetActive(false);
		txtLoad.text = "Space";
		id = 7;
		sfxSelect.Play();
	}
	/// <summary>
	/// Shows imgMenu so that Update loads scene 1, and hides the track preview image.
	/// </summary>
	public virtual void  Menu()
	{
		panelLoad.SetActive(true);
		img.gameObject.SetActive(false);
		imgMenu.SetActive(true);
		txtLoad.text = string.Empty;
		sfxSelect.Play();
	}
}
