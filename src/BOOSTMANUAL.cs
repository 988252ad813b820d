/*
 * Lets the player trigger up to three manual boosts, each earned by collecting Money-tagged
 * objects. Pickups raise count, and Update fills the progress bar and shows the button once count
 * reaches the current threshold. ButtonBoost then starts BoosterPlayer's boost and moves on to the
 * next, higher threshold.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

[Serializable]
public class BOOSTMANUAL : MonoBehaviour
{
	public float count;
	public float maxCount;
	public int activeBoost;
	public bool ActiveBtn;
	public Text txtboost;
	public Button btnBoost;
	public AudioSource sfxBooster;
	public AudioSource sfxBoostSound;
	public Image progBarrManualBoost;
	public Image parentProgBarreManualBoost;
	public float valueProgBarManualBoost;
	
	public virtual void  Start()
	{
		maxCount = 10;
		btnBoost.gameObject.SetActive(false);
		progBarrManualBoost = GameObject.Find("ValueManuelBoostBar").GetComponent<Image>();
		parentProgBarreManualBoost = GameObject.Find("ProgressBarManualBoost").GetComponent<Image>();
		progBarrManualBoost.fillAmount = 0;
	}
	
	public virtual void  Update()
	{		
		// Thresholds grow with each boost used: 10 pickups, then 20, then 30.
		switch (activeBoost)
		{
		case 0:
			maxCount = 10;
			txtboost.text = "Manual boost x3";
			break;
		case 1:
			maxCount = 20;
			txtboost.text = "Manual boost x2";
			break;
		case 2:
			maxCount = 30;
			txtboost.text = "Manual boost x1";
			break;
		}
		
		if (activeBoost < 3)
		{		
			// For example, 5 pickups toward a threshold of 10 fills half the bar.
			valueProgBarManualBoost = count / maxCount;
			progBarrManualBoost.fillAmount = valueProgBarManualBoost;
		}
		
		// After three boosts, the counter, button and both bars are switched off and stay off.
		if (activeBoost >= 3)
		{
			txtboost.text = "----";
			count = 0;
			btnBoost.gameObject.SetActive(false);
			progBarrManualBoost.enabled = false;
			parentProgBarreManualBoost.enabled = false;
		}
		
		if (count >= maxCount)
		{
			ActiveBtn = true;
			btnBoost.gameObject.SetActive(true);
		}
	}//FIN UPDATE
	
	public virtual void  ButtonBoost()
	{
		if (ActiveBtn)
		{			
			ActiveBtn = false;
			btnBoost.gameObject.SetActive(false);
			this.GetComponent<BoosterPlayer>().doBoost = true;
			sfxBooster.Play();
			sfxBoostSound.Play();
			count = 0;
			activeBoost++;
		}
	}//FIN BUTTONBOOST
	
	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Money" && activeBoost < 3) count += 1;
	}//FIN TRIGGER BOOSTMANUAL
}
