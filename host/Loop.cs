// Stands for the looped track that the editor's scene would hold: the straight road of
// host/Scenes.cs plays it. A ship that passes a little beyond the last checkpoint comes back to
// the road's start at the same x, so the ships go round by themselves, lap after lap.
using UnityEngine;

public class Loop : MonoBehaviour
{
	public const float From = -20, To = 70, Length = To - From;

	void LateUpdate()
	{
		if (transform.position.z > To)
			transform.position = transform.position - new Vector3(0, 0, Length);
	}
}
