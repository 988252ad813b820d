/*
 * Shows boost effects for a computer racer and flags SpiderPlayer's booster while a boost lasts. A
 * "boost" trigger starts the boost. Update clears both flags when the timer reaches maxTimeBoost
 * and switches the particle settings between boosted and normal.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

[Serializable]
public class BoosterCpu : MonoBehaviour
{
	public bool doBoost;
	public float tps;
	public float maxTimeBoost;
	public Color colorParticle;
	public float sizeParticle;
	public ParticleSystem[] particleFx;
	public AudioSource sfxBooster;
	
	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "boost")
		{
			doBoost = true;
			sfxBooster.Play();
			this.GetComponent<SpiderPlayer>().booster = true;
		}
	}//FIN ONTRIGGER
	
	public virtual void  Update()
	{
		// The timer runs every frame and is not cleared on pickup. A boost therefore ends at the
		// timer's next rollover, which can come sooner than maxTimeBoost after the pickup.
		tps += 1 * Time.deltaTime;
		if (tps >= maxTimeBoost)
		{
			doBoost = false;
			tps = 0;
			this.GetComponent<SpiderPlayer>().booster = false;
		}
		
		if (doBoost)
		{
			colorParticle = Color.Lerp(colorParticle, Color.cyan, 1 * Time.deltaTime);
			sizeParticle = Mathf.Lerp(sizeParticle, 1, 1 * Time.deltaTime);
			particleFx[0].emissionRate = 25;
			particleFx[1].emissionRate = 25;
			particleFx[2].emissionRate = 25;
			particleFx[3].emissionRate = 25;
			particleFx[0].startSpeed = 2;
			particleFx[1].startSpeed = 2;
			particleFx[2].startSpeed = 2;
			particleFx[3].startSpeed = 2;
		}
		else
		{
			colorParticle = Color.Lerp(colorParticle, Color.white, 1 * Time.deltaTime);
			sizeParticle = Mathf.Lerp(sizeParticle, 0.5f, 1 * Time.deltaTime);
			particleFx[0].emissionRate = 10;
			particleFx[1].emissionRate = 10;
			particleFx[2].emissionRate = 10;
			particleFx[3].emissionRate = 10;
			particleFx[0].startSpeed = 0.1f;
			particleFx[1].startSpeed = 0.1f;
			particleFx[2].startSpeed = 0.1f;
			particleFx[3].startSpeed = 0.1f;
		}
	}//FIN UPDATE
}
