/*
 * Cycles a UISprite through the names in spriteNames in order, wrapping back to the first. It
 * advances one name each time accumulated time reaches frameRate / 60 seconds, and resizes the
 * sprite to its pixel size after each change.
 */
using UnityEngine;

public class HelperSprite : MonoBehaviour
{

	private UISprite sprite;
	
	private int currFrame;
	
	
	public string[] spriteNames;
	public float frameRate;
	private float frameTime;
	private int numOfFrames;

    public HelperSprite()
    {
        this.frameRate = 30;
    }

    public void Start()
    {
        this.sprite = this.transform.GetComponent("UISprite") as UISprite;
        this.numOfFrames = this.spriteNames.Length;
        this.currFrame = -1;
        this.nextFrame();
        // nextFrame has just subtracted one frame's duration, so the timer is zeroed here to start
        // the first frame cleanly.
        this.frameTime = 0;
    }

    public void Update()
    {
        this.frameTime += Time.deltaTime;


        // With the default frameRate of 30 the threshold is 30 / 60 = 0.5 s, so each name stays
        // for about half a second.
        if (this.frameTime >= (this.frameRate / 60))
            this.nextFrame();
    }

    public void nextFrame()
    {
        this.currFrame += 1;

        if (this.currFrame >= this.numOfFrames)
            this.currFrame = 0;
        
        this.sprite.spriteName = this.spriteNames[this.currFrame];
        this.sprite.MakePixelPerfect();
        // Subtracting instead of zeroing carries any overshoot into the next frame's timing.
        this.frameTime -= (this.frameRate / 60);
    }
    
}
