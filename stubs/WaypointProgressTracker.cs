// Stand-in for UnityStandardAssets.Utility.WaypointProgressTracker (outside code, not served):
// progressDistance is how far its ship has come along the track, summed each frame from the
// ship's own movement along the way it faces.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class WaypointProgressTracker : MonoBehaviour
	{
		public float progressDistance;
		Vector3 lastPosition;

		void Start() { lastPosition = transform.position; }

		void Update()
		{
			progressDistance += Vector3.Dot(transform.position - lastPosition, transform.forward);
			lastPosition = transform.position;
		}
	}
}
