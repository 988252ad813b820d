/*
 * Spawns a checkpoint or a bonus prefab at this object's position every tpsMaxOfCrea seconds and
 * hides the two game canvases at start.
 */
using UnityEngine;

[System.Serializable]
public class EditTrack : MonoBehaviour
{
	public bool creaCP;
	public bool creaBonus;
	public float tpsMaxOfCrea;
	private float tps;
	public Transform bonus;
	public Transform cp;

	public GameObject[] canvasGame;

	public float offset;
	public int numeroCP;

	public virtual void Start()
	{
		// If both flags are set, checkpoint creation wins, because creaBonus is cleared before it
		// is checked.
		if(creaCP)
			creaBonus=false;

		if(creaBonus)
			creaCP=false;

		canvasGame[0].SetActive(false);
		canvasGame[1].SetActive(false);
	}
	
	public virtual void Update()
	{
		tps += 1*Time.deltaTime;
		if(tps >= tpsMaxOfCrea){
			tps=0;

			if(creaCP)
			{
				Transform newCP = Instantiate(cp, transform.position, transform.rotation);
				// The counter is incremented before naming, so when numeroCP starts at 0 the first
				// checkpoint is named CP_1.
				numeroCP++;
				newCP.name = "CP_"+numeroCP;
			}

			if(creaBonus)
				Instantiate(bonus, transform.position + new Vector3(0,offset,0), Quaternion.identity);									
		}

	}
	
	public virtual void Main(){}
}
