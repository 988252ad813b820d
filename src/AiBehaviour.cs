/*
 * Sets up and steers a computer-controlled racer. Start picks random upgrade counts for
 * acceleration and speed by scene index and fixed steering counts. It maps each count linearly
 * between a minimum and a maximum, then writes the results to the SpiderPlayer component. Update
 * turns on SpiderPlayer's booster when three things hold: this racer's Ranker position is greater
 * than the player's, it is far enough away, and the lap counter read from ManagerTrack is below
 * the lap limit. On contact with other racers, DontCollide casts sideways rays and shifts the
 * racer toward the side with more room, with a short cooldown between shifts.
 */
using UnityEngine;
using System;

[Serializable]
public class AiBehaviour : MonoBehaviour
{	
	//##### ACHAT #####
	public int currentLvl;
	public float setAcc;
	public float setSpeed;
	public float setSteer;
	public float coefAcc;
	public float coefSpd;
	public float coefSpt;
	public float maxAchat;
	public float nbAchatAcc;
	public float nbAchatSpeed;
	public float minAchatSpeed;
	public float nbAchatSteer;
	public float minAcc;
	public float maxAcc;
	public float minSpeed;
	public float maxSpeed;
	public float minSteer;
	public float maxSteer;
	//##### ANTI COLLISION #####
	public RaycastHit hitForward;
	public RaycastHit hitLeft;
	public RaycastHit hitRight;
	public bool change;
	public float antiCollide;
	//##### DEPASSEMENT JOUEUR #####
	public Transform player;
	public float distanceToPlayer;
	public float maxDist;
	//##### DEPASSEMENT CPU #####
	public Transform manageTrack;
	public int lap;
	public int maxlap;
	public float distLeft;
	public float distRight;
	public bool l;
	public bool r;
	public float tpsCollide;
	
	public virtual void  Start()
	{        
		
		currentLvl = Application.loadedLevel;
		
		//##### ACHAT #####
		maxAchat = 10;
		
		minAcc = 1;
		maxAcc = 10;
		
		minSpeed = 20;
		maxSpeed = 40;
		
		minSteer = 5;
		maxSteer = 10;
		if (PlayerPrefs.HasKey("nbAchatSpeed")) minAchatSpeed = PlayerPrefs.GetFloat("nbAchatSpeed");
		manageTrack = GameObject.Find("Manager_Track").transform;
		// The scene index selects the upgrade counts. Integer Random.Range excludes its upper
		// bound, so Range(2, 4) yields 2 or 3. Scenes outside 2 to 9 leave the counts at their
		// existing field values.
		switch (currentLvl)
		{
		case 2:
			nbAchatAcc = UnityEngine.Random.Range(1, 3);
			nbAchatSpeed = UnityEngine.Random.Range(1, 3);
			nbAchatSteer = 2;
			break;
		case 3:
			nbAchatAcc = UnityEngine.Random.Range(2, 4);
			nbAchatSpeed = UnityEngine.Random.Range(2, 4);
			nbAchatSteer = 2;
			break;
		case 4:
			nbAchatAcc = UnityEngine.Random.Range(2, 4);
			nbAchatSpeed = UnityEngine.Random.Range(2, 4);
			nbAchatSteer = 10;
			break;
		case 5:
			nbAchatAcc = UnityEngine.Random.Range(3, 5);
			nbAchatSpeed = UnityEngine.Random.Range(3, 5);
			nbAchatSteer = 0;
			break;
		case 6:
			nbAchatAcc = UnityEngine.Random.Range(4, 6);
			nbAchatSpeed = UnityEngine.Random.Range(4, 7);
			nbAchatSteer = 10;
			break;
		case 7:
			nbAchatAcc = UnityEngine.Random.Range(4, 7);
			nbAchatSpeed = UnityEngine.Random.Range(4, 8);
			nbAchatSteer = 10;
			break;
		case 8:
			nbAchatAcc = UnityEngine.Random.Range(5, 8);
			nbAchatSpeed = UnityEngine.Random.Range(5, 8);
			nbAchatSteer = 10;
			break;
		case 9:
			nbAchatAcc = UnityEngine.Random.Range(6, 9);
			nbAchatSpeed = UnityEngine.Random.Range(6, 9);
			nbAchatSteer = 10;
			break;		
		}
		
		// Each stat rises by (max - min) / maxAchat per upgrade. For acceleration the step is (10
		// - 1) / 10 = 0.9, so 2 upgrades give 0.9 * 2 + 1 = 2.8. Speed with 3 upgrades gives 2 * 3
		// + 20 = 26. A steering count of 10 gives maxSteer 10, and a count of 0 gives minSteer 5.
		coefAcc = (maxAcc - minAcc) / maxAchat;
		setAcc = (coefAcc * nbAchatAcc) + minAcc;
		this.GetComponent<SpiderPlayer>().acc = setAcc;
		
		coefSpd = (maxSpeed - minSpeed) / maxAchat;
		setSpeed = (coefSpd * nbAchatSpeed) + minSpeed;
		this.GetComponent<SpiderPlayer>().maxSpeed = setSpeed;
		
		coefSpt = (maxSteer - minSteer) / maxAchat;
		setSteer = (coefSpt * nbAchatSteer) + minSteer;
		this.GetComponent<SpiderPlayer>().turn = setSteer;

		player = GameObject.Find("Player").transform;
	}//FIN START

	public virtual void  Update()
	{		
		// This is a squared distance, so maxDist is compared in squared units: 1200 means about
		// 34.6 units apart, and 1000 about 31.6.
		distanceToPlayer = (player.transform.position - this.transform.position).sqrMagnitude;
		if (lap < maxlap && this.GetComponent<Ranker>().Pos > player.GetComponent<Ranker>().Pos && distanceToPlayer >= maxDist) this.GetComponent<SpiderPlayer>().booster = true;
		// lap and maxlap are refreshed after the booster check, so that check uses the values from
		// the previous frame.
		lap = manageTrack.GetComponent<ManagerTrack>().playerLap;
		maxlap = manageTrack.GetComponent<ManagerTrack>().maxLap;		
		if (lap >= maxlap) maxDist = 1000;
		else maxDist = 1200;
	}//FIN UPDATE

	public virtual void  OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Only objects with these exact names trigger the sideways shift; all other hits are
		// ignored.
		if (hit.collider.gameObject.name == "CPU" || hit.collider.gameObject.name == "Player" || hit.collider.gameObject.name == "02" || hit.collider.gameObject.name == "03" || hit.collider.gameObject.name == "04" || hit.collider.gameObject.name == "05" || hit.collider.gameObject.name == "06") this.DontCollide();
	}//FIN ONTRIGGER

	public virtual void  OnDrawGizmos()
	{
		Gizmos.color = UnityEngine.Color.blue;
		Gizmos.DrawLine(this.transform.position + new Vector3(0, 0.5f, 0), this.transform.TransformPoint(Vector3.right + new Vector3(0, 0.5f, 0)));
		Gizmos.DrawLine(this.transform.position + new Vector3(0, 0.5f, 0), this.transform.TransformPoint(Vector3.left + new Vector3(0, 0.5f, 0)));
	}//FIN GIZMOS

	public virtual void  DontCollide()
	{
		// The shift runs only when the cooldown timer is exactly zero, that is on the first call
		// and after each reset.
		if (tpsCollide == 0)
		{
			// Rays reach 10 units. When a ray misses, that side keeps the distance from an earlier
			// call.
			if (Physics.Raycast(this.transform.position + new Vector3(0, 0.5f, 0), this.transform.TransformDirection(Vector3.left), out hitLeft, 10)) distLeft = (this.transform.localPosition - hitLeft.point).sqrMagnitude;
			if (Physics.Raycast(this.transform.position + new Vector3(0, 0.5f, 0), this.transform.TransformDirection(Vector3.right), out hitRight, 10)) distRight = (this.transform.localPosition - hitRight.point).sqrMagnitude;
			if (distLeft > distRight)
			{
				l = true;
				r = false;
			}
			if (distLeft < distRight)
			{
				r = true;
				l = false;
			}
			if (distLeft == distRight)
			{
				r = false;
				l = false;
			}
			
			// r means more room on the right, so antiCollide is added to local x; l subtracts it,
			// and equal distances move nothing. Both flags are cleared so the next call recomputes
			// them.
			if (r)
			{
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + antiCollide, this.transform.localPosition.y, this.transform.localPosition.z);
				r = false;
				l = false;
			}
			if (l)
			{
				this.transform.localPosition = new Vector3(this.transform.localPosition.x - antiCollide, this.transform.localPosition.y, this.transform.localPosition.z);
				r = false;
				l = false;
			}
		}
		// The cooldown advances only while DontCollide keeps being called, and it clears once 0.3
		// seconds have built up.
		tpsCollide += 1 * Time.deltaTime;
		if (tpsCollide >= 0.3f) tpsCollide = 0;
	}
}
