/*
 * Turns held touch buttons into one shared steering value. While the object named Button_turnLeft
 * or Button_turnRight is held, valueX moves by 1 per second toward -1 or 1, and Update copies it
 * to MoveMeshShip.dir. Touch starts that change, and UnTouch stops it and resets the value to
 * zero.
 */
using System;

[Serializable]
public class tactileBtn : UnityEngine.MonoBehaviour
{
    
    public bool pointerDown = false;
    
    public UnityEngine.GameObject player;

    [NonSerialized]
    public static float valueX;
    
    public void Touch()
    {
        this.pointerDown = true;
        print("true");
    }
    
    public void Update()
    {
        // The clamp runs before this frame's change, so a value such as 0.99 plus 0.02 is copied
        // as 1.01 and only clamped on the next frame.
        tactileBtn.valueX = UnityEngine.Mathf.Clamp(tactileBtn.valueX, -1, 1);
        if (this.pointerDown)
        {
            if ((this.gameObject.name == "Button_turnLeft"))
            {
                tactileBtn.valueX = (tactileBtn.valueX - (1 * UnityEngine.Time.deltaTime));
            }

            if ((this.gameObject.name == "Button_turnRight"))
            {
                tactileBtn.valueX = (tactileBtn.valueX + (1 * UnityEngine.Time.deltaTime));
            }
        }
        
        MoveMeshShip.dir = tactileBtn.valueX;
    }
    
    public void UnTouch()
    {
        this.pointerDown = false;
        print("false");
        // Releasing either button zeroes the shared value, even if the other one is still held.
        tactileBtn.valueX = 0;
    }
    
    public void Main()
    {
    }
}
