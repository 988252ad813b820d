/*
 * Drives a timed speed boost with particle and camera effects for any object that touches a
 * "boost"-tagged trigger. The trigger sets doBoost, and Update calls Boost each frame until
 * maxTimeBoost seconds pass, and Renit otherwise. Objects named "Player" also get a voice clip, a
 * fading boost mesh and a field of view eased back to 60.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

[Serializable]
public class Booster : MonoBehaviour
{
	public bool doBoost;
	public float currentSpd;
	public float maxSpeed;
	public float speedBoost;
	public float acc;
	public Color colorParticle;
	public float sizeParticle;
	public ParticleSystem[] particleFx;
	public float FadeBoostMesh;
	public Renderer meshBoost;
	public Camera globalCam;
	public float tps;
	public float maxTimeBoost;
	public AudioSource sfxVoiceBooster;
	public AudioSource sfxBooster;
	
	public virtual void  Start()
	{
		colorParticle = Color.white;
		sizeParticle = 0.5f;
		Renit();
	}
	
	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "boost")
		{
			if (this.gameObject.name == "Player")
			{
				doBoost = true;
				print("Playerboost : " + this.gameObject.name);
				sfxVoiceBooster.Play();
				sfxBooster.Play();
			}
			else
			{
				doBoost = true;
				print("Otherboost : " + this.gameObject.name);
				sfxBooster.Play();
			}
		}
	}//FIN ONTRIGGER
	
	public virtual void  Update()
	{
		if (doBoost)
		{
			Boost();
			// The timer runs only while boosting and restarts from zero for the next boost.
			tps += 1 * Time.deltaTime;
			if (tps >= maxTimeBoost)
			{
				doBoost = false;
				tps = 0;
			}
		}
		else
		{
			Renit();
		}
		if (this.gameObject.name == "Player")
		{
			Color color = meshBoost.material.color;
			color.a = FadeBoostMesh;
			meshBoost.material.color = color;
		}
	}//FIN UPDATE
	
	public virtual void  Boost()
	{
		// Speed climbs by acc per second and is capped at speedBoost.
		currentSpd += acc * Time.deltaTime;
		if (currentSpd >= speedBoost) currentSpd = speedBoost;
		// A Lerp with factor deltaTime closes roughly that fraction of the remaining gap each
		// frame, giving a gradual ease rather than a fixed duration.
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
	}//FIN BOOST
	
	public virtual void  Renit()
	{
		// Speed is pulled down toward maxSpeed only when it is at or above it; slower speeds are
		// left alone.
		if (currentSpd >= maxSpeed) currentSpd = Mathf.Lerp(currentSpd, maxSpeed, acc * Time.deltaTime);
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
		if (this.gameObject.name == "Player")
		{
			FadeBoostMesh = Mathf.Lerp(FadeBoostMesh, 0, 1 * Time.deltaTime);
			globalCam.fieldOfView = Mathf.Lerp(globalCam.fieldOfView, 60, 1 * Time.deltaTime);
		}
	}//FIN RENIT
}//FIN CLASSE
