using UnityEngine;

/// <summary>
/// Averages instantaneous FPS over updateInterval seconds and shows the result in the attached
/// GUIText.
/// </summary>
[RequireComponent(typeof(GUIText))]
public class FPS : MonoBehaviour
{
    public float updateInterval;
	
    private float accum;
	// FPS accumulated over the interval
    private int frames;
	// Frames drawn over the interval
    private float timeleft;
	// Left time for current interval

    public FPS()
    {
        this.updateInterval = 0.5f;
    }

    // Use this for initialization
    public void Start ()
    {
        if (!this.guiText)
        {
            FPS.print("FramesPerSecond needs a GUIText component!");
            this.enabled = false;
            return;
        }
        this.timeleft = this.updateInterval;
    }

    // Update is called once per frame
    public void Update ()
    {
        this.timeleft -= Time.deltaTime;
        // timeScale / deltaTime is the per-frame rate. When timeScale is 0, deltaTime is 0 too and
        // the frame adds 0 to the average.
        this.accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
        ++this.frames;

        // Interval ended - update GUI text and start new interval
        if (this.timeleft <= 0.0f)
        {
            // display two fractional digits (f2 format)
            this.guiText.text = string.Empty + (this.accum / this.frames).ToString("f2");
            // The interval restarts from its full length, and any overshoot from the last frame is
            // dropped.
            this.timeleft = this.updateInterval;
            this.accum = 0.0f;
            this.frames = 0;
        }
    }
}
