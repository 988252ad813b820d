/*
 * Runs the player's boost effects. A "boost" trigger restarts the timer, plays sounds, vibrates
 * the device and sets doBoost. Update then eases the particles, boost-mesh alpha and camera field
 * of view toward boosted or normal values until maxTimeBoost seconds pass. The manual boost button
 * also sets this same doBoost flag.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

[Serializable]
public class BoosterPlayer : MonoBehaviour
{	
	public bool doBoost;
	public float tps;
	public float maxTimeBoost;
	public Color colorParticle;
	public float sizeParticle;
	public ParticleSystem[] particleFx;
	public float FadeBoostMesh;
	public Renderer meshBoost;
	public Camera globalCam;
	public AudioSource sfxVoiceBooster;
	public AudioSource sfxBooster;
	public GameObject player;

	public virtual void  OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "boost")
		{
			// Clearing the timer gives each pickup a full maxTimeBoost of boost, even when it
			// happens mid-boost.
			tps = 0;
			doBoost = true;
			sfxVoiceBooster.Play();
			sfxBooster.Play();
			player.GetComponent<MoveMeshShip>().booster = false;
			Handheld.Vibrate();
		}
	}//FIN ONTRIGGER
	
	public virtual void  Update()
	{
		tps += 1 * Time.deltaTime;
		if (tps >= maxTimeBoost)
		{
			doBoost = false;
			tps = 0;
			player.GetComponent<MoveMeshShip>().booster = false;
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
			FadeBoostMesh = Mathf.Lerp(FadeBoostMesh, 1, 1 * Time.deltaTime);
			// The field of view eases toward 100 while boosting and back toward 60 afterward.
			globalCam.fieldOfView = Mathf.Lerp(globalCam.fieldOfView, 100, 1 * Time.deltaTime);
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
			FadeBoostMesh = Mathf.Lerp(FadeBoostMesh, 0, 1 * Time.deltaTime);
			globalCam.fieldOfView = Mathf.Lerp(globalCam.fieldOfView, 60, 1 * Time.deltaTime);			
		}
		// The mesh's alpha follows FadeBoostMesh, so the mesh fades in during a boost and out
		// afterward.
		Color color = meshBoost.material.color;
		color.a = FadeBoostMesh;
		meshBoost.material.color = color;
	}//FIN UPDATE
}
