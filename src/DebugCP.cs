/*
 * Draws a cyan cube gizmo of size scale at each direct child's position in the scene view,
 * recounting the children on every draw.
 */
using UnityEngine;

[System.Serializable]
public class DebugCP : MonoBehaviour 
{
	public int child;
	public Vector3 scale;

	public virtual void Start()
	{
		
	}
	
	public virtual void OnDrawGizmos()
	{
		child = transform.childCount;
		Gizmos.color = Color.cyan;
		for(int nbChild=0; nbChild<child; nbChild++)
		Gizmos.DrawCube(transform.GetChild(nbChild).gameObject.transform.position,scale);		
	}
	
	public virtual void Main(){}
}
