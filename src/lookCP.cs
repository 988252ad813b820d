using UnityEngine;

[System.Serializable]
public class lookCP : MonoBehaviour
{
	// The parent of the track's checkpoints, the one DebugCP marks.
	public Transform parentCP;
	public int nbOfCP;
	public int count;

	public virtual void Awake()
	{
		// Counted before any Start runs, since ManagerTrack reads it in its own.
		nbOfCP = parentCP.childCount;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.parent == parentCP)
			count++;
	}
}
