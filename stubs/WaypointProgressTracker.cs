// Stand-in for UnityStandardAssets.Utility.WaypointProgressTracker (outside code, not served):
// progressDistance is how far its ship has come along the track, summed each frame from the
// ship's own movement along the way it faces. On a looped route (loopLength, set by the scene; 0
// is no loop) going from the route's end back to its start is going on round the loop.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class WaypointProgressTracker : MonoBehaviour
	{
		public float progressDistance;
		public float loopLength;
		Vector3 lastPosition;

		void Start() { lastPosition = transform.position; }

		void Update()
		{
			float step = Vector3.Dot(transform.position - lastPosition, transform.forward);
			if (loopLength > 0 && step < -loopLength / 2)
				step += loopLength;
			progressDistance += step;
			lastPosition = transform.position;
		}
	}
}
