using System;

[Serializable]
public class MoveMeshShip : SpiderPlayer
{
    // Written by tactileBtn from the touch buttons.
    [NonSerialized]
    public static float dir;

    public void Update()
    {
        // In touch mode the buttons steer the ship the way the tilt does in mode 0.
        if ((this.modeGamePlay == 1))
        {
            this.x = MoveMeshShip.dir;
        }
        // Drives at boost speed while BoosterPlayer boosts, whether a pad or the button started it.
        this.booster = this.GetComponent<BoosterPlayer>().doBoost;
    }
}
