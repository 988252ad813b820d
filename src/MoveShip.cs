using UnityEngine;

[System.Serializable]
public class MoveShip : MonoBehaviour {

    public CharacterController cc;
    /// <summary>
    /// Distance in units per second at full horizontal input.
    /// </summary>
    public float speed;

    public void Start()
    {
    }

    public void Update()
    {
        // Horizontal input scales movement along the local right axis, and deltaTime makes it
        // frame-rate independent.
        this.cc.Move(((this.transform.right * this.speed) * Input.GetAxis("Horizontal")) * Time.deltaTime);
    }
}
