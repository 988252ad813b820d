/*
 * Makes the object follow trackingTarget on each physics step, moving its position and rotation a
 * fixed fraction toward the target's.
 */
using System;

[Serializable]
public class TrackingObject : UnityEngine.MonoBehaviour
{
    
    public UnityEngine.GameObject trackingTarget;

    /// <summary>
    /// 0.5 halves the remaining gap on each step; Vector3.Slerp blends direction and length rather
    /// than moving in a straight line.
    /// </summary>
    public float positionT = 0.5f;

    public float rotationT = 0.5f;
    
    public void FixedUpdate()
    {
        this.gameObject.transform.position = UnityEngine.Vector3.Slerp(this.gameObject.transform.position, this.trackingTarget.transform.position, this.positionT);
        this.gameObject.transform.rotation = UnityEngine.Quaternion.Slerp(this.gameObject.transform.rotation, this.trackingTarget.transform.rotation, this.rotationT);
    }
    
    public void Main()
    {
    }
}
