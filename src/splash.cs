/*
 * Fades a logo in and then out, and then loads scene index 1. Awake makes the logo transparent,
 * and step works as a small state machine that Update reads each frame: 0 fades in, 1 fades out,
 * and 2 loads the scene.
 */
using System;

[Serializable]
public class splash : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Image logo;
    
    public int step = 0;
    
    public void Awake()
    {
        // Starting fully transparent lets Show begin the fade from zero.
        UnityEngine.Color color = this.logo.color;
        color.a = 0f;
        this.logo.color = color;
    }
    
    public void Update()
    {
        switch (this.step)
        {
            case 0:
                this.Show();
                break;
            case 1:
                this.Hide();
                break;
            case 2:
                // Step 2 stays set, so LoadLevel is called again every frame until the scene
                // changes.
                UnityEngine.Application.LoadLevel(1);
                break;
        }
    }
    
    public void Show()
    {
        if ((this.logo.color.a < 1))
        {
            // At 0.5 alpha per second, each fade takes about 2 seconds, so the splash lasts
            // roughly 4 seconds.
            float alpha = (this.logo.color.a + (0.5f * UnityEngine.Time.deltaTime));
            UnityEngine.Color color = this.logo.color;
            color.a = alpha;
            this.logo.color = color;
            // Alpha can pass 1 by up to one frame's step, and Hide then starts from that value.
            if ((this.logo.color.a >= 1))
            {
                this.step = 1;
            }
        }
    }
    
    public void Hide()
    {
        if ((this.logo.color.a > 0))
        {
            float alpha = (this.logo.color.a - (0.5f * UnityEngine.Time.deltaTime));
            UnityEngine.Color color = this.logo.color;
            color.a = alpha;
            this.logo.color = color;
            // Alpha may end slightly below 0, which still satisfies the check.
            if ((this.logo.color.a <= 0))
            {
                this.step = 2;
            }
        }
    }
    
    public void Main()
    {
    }
}
