using System;

[Serializable]
public class uvScroll : UnityEngine.MonoBehaviour
{
    
    public UnityEngine.Vector2 scroll;

    // Use this for initialization
    public void Start()
    {
    }
    
    // Update is called once per frame
    public void Update()
    {
        // Renderer.material gives this object its own material instance, so only this object
        // scrolls.
        this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = (this.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset + (this.scroll * UnityEngine.Time.deltaTime));
    }
    
    public void Main()
    {
    }
}
