using UnityEngine;

[System.Serializable]
public class RotateObj : MonoBehaviour
{
	// Degrees a second about the vertical axis.
	public float speed = 30f;

	public virtual void Update()
	{
		transform.Rotate(Vector3.up * speed * Time.deltaTime);
	}
}
