/*
 * Runs the title screen. Start hides the title, the start button and the texts. Each frame then
 * fades in the title, followed by the button and the texts, while the camera eases toward a
 * randomly chosen child point of parentPointAnimCam. Pressing start locks the camera onto point 0
 * and shows the menus. The ship's material color follows the saved colorPlayer value, which
 * defaults to 4.
 */
using UnityEngine;
using System;
using UnityEngine.UI; 

[System.Serializable]
public class MainMenu : MonoBehaviour 
{	
	public Transform MenuLight;
	public float speedLight;

	public Image title;
	public float speedAlphaTitle;

	public Image ImgStart;
	public Text txtStart;
	public Text txtCopyright;

	public Transform cam;
	public Transform parentPointAnimCam;
	public int nbAnimPoint;
	public Transform[] pointAnimCam;
	public int idAnimCam;
	public float distAnimCam;
	public float speedCam;
	public bool fixePause;

	public GameObject menus;

	public AudioSource sfxSelect;

	public Renderer ship;

	public int colorPlayer;

	public virtual void Start()
	{
		MenuLight.transform.position = new Vector3(-6,2.8f,-3);

		title.color = new Color(title.color.r, title.color.g, title.color.b, 0);
		ImgStart.color = new Color(ImgStart.color.r, ImgStart.color.g, ImgStart.color.b, 0);
		txtStart.color = new Color(txtStart.color.r, txtStart.color.g, txtStart.color.b, 0);
		txtCopyright.color = new Color(txtCopyright.color.r, txtCopyright.color.g, txtCopyright.color.b, 0);
		ImgStart.GetComponent<Button>().enabled=false;

		// The camera points are read once at startup from the children of parentPointAnimCam.
		nbAnimPoint = parentPointAnimCam.childCount;
		pointAnimCam = new Transform[nbAnimPoint];

		for(int anim=0; anim<nbAnimPoint; anim++)
			pointAnimCam[anim] = parentPointAnimCam.GetChild(anim).transform;

		menus.SetActive(false);

		// The integer Random.Range excludes its maximum, so the index lies in 0 to nbAnimPoint-1.
		idAnimCam = UnityEngine.Random.Range(0,nbAnimPoint);	

		if(PlayerPrefs.HasKey("colorPlayer"))
			colorPlayer = PlayerPrefs.GetInt("colorPlayer");
		else
			colorPlayer = 4;
	}
	
	public virtual void Update()
	{		
		TitleAppear();
		AnimeCam();

		// The saved value is reread every frame, so a changed preference is applied to the ship
		// without reloading the scene.
		if(PlayerPrefs.HasKey("colorPlayer"))
			colorPlayer = PlayerPrefs.GetInt("colorPlayer");
		else
			colorPlayer = 4;
		ColorShip();
	}
	
	public virtual void TitleAppear()
	{
		// Alpha rises by speedAlphaTitle per second. With a value of 0.5, the title takes about
		// two seconds to reach full opacity before the button starts fading in.
		if(title.color.a < 1)
			title.color = new Color(title.color.r, title.color.g, title.color.b,title.color.a + speedAlphaTitle*Time.deltaTime);
		else
			AppearButtonStart();
	}

	public virtual void AppearButtonStart()
	{
		// The button becomes clickable as soon as the title is opaque, before its own fade has
		// finished.
		ImgStart.GetComponent<Button>().enabled=true;

		// Only the image's alpha is checked, so both texts stop fading when the image does.
		if(ImgStart.color.a < 1){
			ImgStart.color = new Color(ImgStart.color.r, ImgStart.color.g, ImgStart.color.b,ImgStart.color.a + speedAlphaTitle*Time.deltaTime);		
			txtStart.color = new Color(txtStart.color.r, txtStart.color.g, txtStart.color.b,txtStart.color.a + speedAlphaTitle*Time.deltaTime);
			txtCopyright.color = new Color(txtCopyright.color.r, txtCopyright.color.g, txtCopyright.color.b,txtCopyright.color.a + speedAlphaTitle*Time.deltaTime);
		}
	}

	public virtual void AnimeCam()
	{
		// Each frame the camera covers a fraction of the remaining gap, so it slows as it nears
		// the point and approaches it gradually.
		cam.transform.position = Vector3.Lerp(cam.transform.position, pointAnimCam[idAnimCam].position, speedCam*Time.deltaTime);
		cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, pointAnimCam[idAnimCam].rotation, speedCam*Time.deltaTime);

		// This is a squared distance, so the 0.1 threshold below corresponds to about 0.32 units.
		distAnimCam = Vector3.SqrMagnitude(cam.transform.position-pointAnimCam[idAnimCam].position);

		if(!fixePause)
		{
			// A new pick can repeat the current point; the distance then stays small, and another
			// point is drawn on the next frame.
			if(distAnimCam <= 0.1f)
				idAnimCam = UnityEngine.Random.Range(0,nbAnimPoint);

			if(idAnimCam>=nbAnimPoint)
				idAnimCam=0;
		}
		else
		{
			// Once start is pressed, the camera settles on point 0 at a fixed speed of 2.
			idAnimCam=0;
			speedCam=2;
		}

		
		
	}

	public virtual void BtnStart()
	{
		fixePause=true;
		menus.SetActive(true);
		menus.GetComponent<MenuChoice>().enabled=true;
		sfxSelect.Play();
	}

	public virtual void ColorShip()
	{
		switch(colorPlayer)
		{
		// Case 0 only rewrites colorPlayer to 4 and sets no color. Values outside 0 to 6 leave the
		// material unchanged.
		case 0:
			colorPlayer=4;break;
		case 1:
			ship.material.color = new Color(0.590f,0.590f,0.590f,1);break;
		case 2:
			ship.material.color = new Color(0.160f,0.090f,0.370f,1);break;
		case 3:
			ship.material.color = new Color(0.4f ,0.09f ,0.09f ,1);break;
		case 4:
			ship.material.color = new Color(0.1f ,0.1f ,0.1f ,1);break;
		case 5:
			ship.material.color = new Color(0.58f ,0.52f ,0.25f ,1);break;
		case 6:
			ship.material.color = new Color(0.0862f ,0.302f ,0.0313f ,1);break;
		}
	}
	
	public virtual void Main(){}
}
