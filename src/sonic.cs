/*
 * Moves the object forward at 10 units per second and, when a ray along its local down finds any
 * collider within 3 units, turns its up axis toward that surface's normal.
 */
using System;

[Serializable]
public class sonic : UnityEngine.MonoBehaviour
{
    public UnityEngine.RaycastHit hit;
    public float speedAngle = 0f;
    public UnityEngine.Transform player;
    
    // Use this for initialization
    public void Start()
    {
    }
    
    // Update is called once per frame
    public void Update()
    {
        this.transform.Translate(((UnityEngine.Vector3.forward * 10) 
                        * UnityEngine.Time.deltaTime));
        if (UnityEngine.Physics.Raycast(this.transform.position, -this.transform.up, out this.hit, 3))
        {
            // speedAngle times deltaTime is the blend fraction, so the default of zero never
            // tilts; speedAngle 5 at a deltaTime of 0.02 closes 10% per frame.
            this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, (UnityEngine.Quaternion.FromToRotation(this.transform.up, this.hit.normal) * this.transform.rotation), (this.speedAngle * UnityEngine.Time.deltaTime));
        }
    }
    
    public void Main()
    {
    }
}
