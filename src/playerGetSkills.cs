/*
 * Each frame, fixed lower and upper bounds are set, three purchase counts are read from
 * PlayerPrefs, and each count is mapped linearly onto an acceleration, a top speed and a steering
 * value. Those values are written into the MoveMeshShip component on the same object. Because this
 * runs in Update, it overwrites whatever else writes those MoveMeshShip fields. MoveMeshShip and
 * EditTrack must both sit on this GameObject, or GetComponent returns null here.
 */
using System;

[Serializable]
public class playerGetSkills : UnityEngine.MonoBehaviour
{
    
    public float coefAcc;
    
    public float coefSpd;
    
    public float coefSpt;
    
    public float maxAchat;
    
    public float nbAchatAcc;
    
    public float nbAchatSpeed;
    
    public float nbAchatSteer;
    
    public float minAcc;
    
    public float maxAcc;
    
    public float minSpeed;
    
    public float minSteer;
    
    public float maxSteer;
    
    public float setAcc;
    
    public float setSpeed;
    
    public float setSteer;
    
    public float maxSpeed;
    
    public float speedBoost;
    
    public float acc;

    public float turn;
    
    // Use this for initialization
    public void Start()
    {
    }
    
    /// <summary>
    /// The bounds are reassigned every frame, so values set on these fields in the Inspector do not
    /// last past the first Update.
    /// </summary>
    public void Update()
    {
        this.maxAchat = 10;
        this.minAcc = 1;
        this.maxAcc = 10;
        this.minSpeed = 20;
        this.maxSpeed = 40;
        this.minSteer = 5;
        this.maxSteer = 10;
        // This doubles the top bound, giving 80, rather than the purchased speed, and it is not
        // pushed to MoveMeshShip here.
        this.speedBoost = (this.maxSpeed * 2f);
        // Counts are stored as floats, and a missing key counts as one purchase, not zero.
        if (UnityEngine.PlayerPrefs.HasKey("nbAchatAcc"))
        {
            this.nbAchatAcc = UnityEngine.PlayerPrefs.GetFloat("nbAchatAcc");
        }
        else
        {
            this.nbAchatAcc = 1f;
        }
        
        if (UnityEngine.PlayerPrefs.HasKey("nbAchatSpeed"))
        {
            this.nbAchatSpeed = UnityEngine.PlayerPrefs.GetFloat("nbAchatSpeed");
        }
        else
        {
            this.nbAchatSpeed = 1f;
        }
        
        if (UnityEngine.PlayerPrefs.HasKey("nbAchatSteer"))
        {
            this.nbAchatSteer = UnityEngine.PlayerPrefs.GetFloat("nbAchatSteer");
        }
        else
        {
            this.nbAchatSteer = 1f;
        }
        
        // Linear scale over maxAchat steps: with 1 purchase acc is 0.9*1+1 = 1.9, with 10 it
        // reaches 10.
        this.coefAcc = ((this.maxAcc - this.minAcc) / this.maxAchat);
        // Counts are not clamped to maxAchat, so 12 purchases give 0.9*12+1 = 11.8, which is above
        // maxAcc.
        this.setAcc = ((this.coefAcc * this.nbAchatAcc) + this.minAcc);
        this.GetComponent<MoveMeshShip>().acc = this.setAcc;
        // (40-20)/10 gives 2 per purchase.
        this.coefSpd = ((this.maxSpeed - this.minSpeed) / this.maxAchat);
        // Speed runs from 20 plus 2 per purchase, so 1 purchase gives 22 and 10 gives 40.
        this.setSpeed = ((this.coefSpd * this.nbAchatSpeed) + this.minSpeed);
        // Top speed is left alone while EditTrack is enabled.
        if ((this.GetComponent<EditTrack>().enabled == false))
        {
            this.GetComponent<MoveMeshShip>().maxSpeed = this.setSpeed;
        }
        
        this.coefSpt = ((this.maxSteer - this.minSteer) / this.maxAchat);
        // Default 1 steer purchase gives 0.5*1+5 = 5.5.
        this.setSteer = ((this.coefSpt * this.nbAchatSteer) + this.minSteer);
        this.GetComponent<MoveMeshShip>().turn = this.setSteer;
    }
    
    public void Main()
    {
    }
}
