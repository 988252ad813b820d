/*
 * Drives a vehicle along road-tagged surfaces with a CharacterController on each physics step.
 * FixedUpdate first snaps the object onto the road below and tilts it to match the road through
 * HitTestWithRoad. It then moves forward at currentSpeed, adds falling speed while not grounded,
 * and lets Acceleration ease currentSpeed toward maxSpeed, or toward twice that while booster is
 * set. Steering input x comes from the input axes on desktop and editor platforms, or from the
 * accelerometer in mode 0. Only an object named "Player" steers, either by sliding ccShip sideways
 * or by rotating, depending on whether its EditTrack component is enabled.
 */
using System;

[Serializable]
public class SpiderPlayer : UnityEngine.MonoBehaviour
{
    public genre typeOfShip;
    
    public float maxSpeed = 20f;
    
    public float speedBoost = 0f;
    
    public float steerAngle = 0f;
    
    /// <summary>
    /// Slerp fraction applied on each step toward the road-aligned rotation; 0.25 closes a quarter
    /// of the remaining gap per FixedUpdate.
    /// </summary>
    public float rotationT = 0.25f;
    
    public UnityEngine.CharacterController cc;
    
    /// <summary>
    /// Sideways speed at full steering input, scaled by x and deltaTime in the turn methods.
    /// </summary>
    public float turn = 0f;
    
    public UnityEngine.CharacterController ccShip;
    
    /// <summary>
    /// Rate of change of currentSpeed per second, used both to speed up and to slow down.
    /// </summary>
    public float acc = 0f;
    
    public float currentSpeed = 0f;
    
    public int modeGamePlay;
    
    /// <summary>
    /// Signed steering input; it is stored as a double and cast to float wherever it scales
    /// movement.
    /// </summary>
    public double x = 0d;
    
    public double y = 0d;
    
    public UnityEngine.GameObject btnLeft;
    
    public UnityEngine.GameObject btnRight;
    
    public bool booster = false;
    
    /// <summary>
    /// Set whenever cc reports not grounded, and cleared once it lands again.
    /// </summary>
    public bool makeGravity;
    
    public float gravity = 9.81f;
    
    /// <summary>
    /// Accumulated vertical velocity while falling; it becomes more negative each step until the
    /// controller is grounded.
    /// </summary>
    public float speedY = 0f;
    
    
    // Use this for initialization
    public void Start()
    {
        // A missing "gamePlay" key means mode 0, as in MenuChoice and ManagerTrack; mode 0 later
        // switches steering to the device accelerometer.
        if (UnityEngine.PlayerPrefs.HasKey("gamePlay"))
        {
            this.modeGamePlay = UnityEngine.PlayerPrefs.GetInt("gamePlay");
        }
        else
        {
            this.modeGamePlay = 0;
        }
    }
    
    public void FixedUpdate()
    {
        // Snapping to the road must come before the forward is taken, so the step starts from the
        // surface position and the realigned forward.
        this.HitTestWithRoad();
        
        UnityEngine.Vector3 direction = this.transform.forward;
        if (this.makeGravity)
        {
            // speedY is added to the unit forward, and that sum is later scaled by currentSpeed,
            // so the drop grows with speed; after 0.5 s airborne speedY is about -4.9, adding
            // -0.098 to direction.y at a deltaTime of 0.02.
            this.speedY -= (this.gravity * UnityEngine.Time.deltaTime);
            direction.y += (this.speedY * UnityEngine.Time.deltaTime);
            // isGrounded reflects the previous Move call, so landing is detected one step after
            // contact.
            if (this.cc.isGrounded)
            {
                this.speedY = 0;
                this.makeGravity = false;
            }
        }
        
        // This check follows the gravity block, so the first airborne step only raises the flag
        // and falling begins on the next step.
        if ((this.cc.isGrounded == false))
        {
            this.makeGravity = true;
        }
        
        // On other platforms x and y are not read here and keep their previous values.
        if (((((((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor) 
                    || (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor)) 
                    || (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer)) 
                    || (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsWebPlayer)) 
                    || (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer)) 
                    || (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXWebPlayer)))
        {
            this.x = UnityEngine.Input.GetAxis("Horizontal");
            this.y = UnityEngine.Input.GetAxis("Vertical");
        }
        
        this.cc.Move((direction * (this.currentSpeed * UnityEngine.Time.deltaTime)));
        // The speed change from this call is applied by the Move on the next step.
        this.Acceleration();
        if ((this.gameObject.name == "Player"))
        {
            if ((this.modeGamePlay == 0))
            {
                // Mode 0 overrides x with device tilt even where the axes were read above.
                this.x = UnityEngine.Input.acceleration.x;
            }
            
            // Inputs between -0.1 and 0.1 are ignored as a dead zone.
            if ((this.x > 0.1f))
            {
                this.TurnToTheRight();
            }
            
            if ((this.x < -0.1f))
            {
                this.TurnToTheLeft();
            }
        }
    }
    
    public void TurnToTheLeft()
    {
        if ((this.GetComponent<EditTrack>().enabled == false))
        {
            // Both turn methods share this body, so the sign of x alone picks the side; for
            // example, turn 10, x -0.5 and deltaTime 0.02 move 0.1 units to the left.
            this.ccShip.Move(((this.transform.right * this.turn) 
                            * ((float) this.x)) 
                            * UnityEngine.Time.deltaTime);
        }
        else
        {
            // At full input this yaws up to 90 degrees per second around world up.
            this.transform.Rotate(((UnityEngine.Vector3.up * 90f)
                            * ((float) this.x)) 
                            * UnityEngine.Time.deltaTime);
        }
    }
    
    public void TurnToTheRight()
    {
        if ((this.GetComponent<EditTrack>().enabled == false))
        {
            this.ccShip.Move(((this.transform.right * this.turn) 
                            * ((float) this.x)) 
                            * UnityEngine.Time.deltaTime);
        }
        else
        {
            this.transform.Rotate(((UnityEngine.Vector3.up * 90f)
                            * ((float) this.x)) 
                            * UnityEngine.Time.deltaTime);
        }
    }
    
    public void Acceleration()
    {
        if ((this.booster == false))
        {
            if ((this.currentSpeed < this.maxSpeed))
            {
                // Both checks run in the same call, so a rise that overshoots is undone at once;
                // from 19.95 with a step of 0.1 and maxSpeed 20, speed goes to 20.05 and straight
                // back, so it hovers just under the target.
                this.currentSpeed = (this.currentSpeed + (this.acc * UnityEngine.Time.deltaTime));
            }
            
            if ((this.currentSpeed > this.maxSpeed))
            {
                this.currentSpeed = (this.currentSpeed - (this.acc * UnityEngine.Time.deltaTime));
            }
        }
        else
        {
            // Recomputed on every boosted call, so any value set for speedBoost is replaced by
            // twice maxSpeed.
            this.speedBoost = (this.maxSpeed * 2f);
            if ((this.currentSpeed < this.speedBoost))
            {
                this.currentSpeed = (this.currentSpeed + (this.acc * UnityEngine.Time.deltaTime));
            }
            
            if ((this.currentSpeed > this.speedBoost))
            {
                this.currentSpeed = (this.currentSpeed - (this.acc * UnityEngine.Time.deltaTime));
            }
        }
    }
    
    public bool HitTestWithRoad()
    {
        // The ray starts 0.2 above the pivot along local up, so it still starts above the surface
        // when the object sits on it.
        UnityEngine.Vector3 worldOrigin = (this.transform.position + (this.transform.TransformDirection(UnityEngine.Vector3.up) * 0.2f));
        UnityEngine.Vector3 worldDirection = this.transform.TransformDirection(UnityEngine.Vector3.down);
        UnityEngine.Ray ray = new UnityEngine.Ray(worldOrigin, worldDirection);
        UnityEngine.RaycastHit hitInfo = new UnityEngine.RaycastHit();
        // A reach of 2 from that origin finds road up to 1.8 below the pivot.
        float distance = 2;
        UnityEngine.Debug.DrawLine(ray.origin, (ray.origin + (ray.direction * distance)), UnityEngine.Color.red);
        bool map = false;
        // A hit on a collider without the road tag skips alignment and leaves the method returning
        // false.
        if ((UnityEngine.Physics.Raycast(ray, out hitInfo, distance) 
                    && (hitInfo.collider.tag == "road")))
        {
            // Snaps the pivot directly onto the road surface.
            this.transform.position = hitInfo.point;
            UnityEngine.Debug.DrawLine(hitInfo.point, (hitInfo.point + hitInfo.normal), UnityEngine.Color.green);
            UnityEngine.Vector3 playerRight = (worldOrigin - hitInfo.point);
            UnityEngine.Vector3 planeUp = hitInfo.normal;
            UnityEngine.Debug.DrawLine(hitInfo.point, (hitInfo.point + playerRight.normalized), UnityEngine.Color.white);
            UnityEngine.Quaternion rotation = default(UnityEngine.Quaternion);
            // A second probe starts 2.5 up and 1 ahead in local space, so it finds the road just
            // ahead even on a rising slope.
            UnityEngine.Vector3 worldOrigin1 = (this.transform.position + this.transform.TransformDirection(new UnityEngine.Vector3(0, 2.5f, 1f)));
            UnityEngine.Vector3 worldDirection1 = this.transform.TransformDirection(UnityEngine.Vector3.down);
            UnityEngine.Ray ray1 = new UnityEngine.Ray(worldOrigin1, worldDirection1);
            UnityEngine.RaycastHit hitInfo1 = new UnityEngine.RaycastHit();
            float distance1 = 5;
            UnityEngine.Debug.DrawLine(ray1.origin, (ray1.origin + (ray1.direction * distance1)), UnityEngine.Color.cyan);
            if ((UnityEngine.Physics.Raycast(ray1, out hitInfo1, distance1) 
                        && (hitInfo1.collider.tag == "road")))
            {
                UnityEngine.Debug.DrawLine(hitInfo1.point, (hitInfo1.point + (hitInfo1.normal * distance1)), UnityEngine.Color.magenta);
                // The object looks toward the road point ahead, with the surface normal as up, so
                // forward follows the slope.
                rotation.SetLookRotation((hitInfo1.point - this.transform.position), planeUp);
            }
            
            // rotation starts as the default quaternion and stays so when the forward probe
            // misses, so the current forward is used instead.
            if (rotation.Equals(default(UnityEngine.Quaternion)))
            {
                UnityEngine.Debug.Log("None Forward");
                rotation.SetLookRotation(this.transform.TransformDirection(UnityEngine.Vector3.forward), planeUp);
            }
            
            this.gameObject.transform.rotation = UnityEngine.Quaternion.Slerp(this.gameObject.transform.rotation, rotation, this.rotationT);
            map = true;
        }
        
        // True only when the road was found below; FixedUpdate does not use the result.
        return map;
    }
    
    public void FxShield()
    {
    }
    
    public void Main()
    {
    }
}
