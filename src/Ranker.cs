using UnityEngine;
using UnityStandardAssets.Utility;

[System.Serializable]
public class Ranker : MonoBehaviour
{
	public int Pos;

	public virtual void LateUpdate()
	{
		// newRanker's rule, in LateUpdate as newRanker ranks, once every tracker has moved: the
		// number of ships less those strictly behind, so 1 is the leader and tied ships share the
		// worse place.
		float progress = GetComponent<WaypointProgressTracker>().progressDistance;
		Ranker[] ships = FindObjectsOfType<Ranker>();
		Pos = ships.Length;
		for (int i = 0; i < ships.Length; i++)
			if (ships[i].GetComponent<WaypointProgressTracker>().progressDistance < progress)
				Pos--;
	}
}
