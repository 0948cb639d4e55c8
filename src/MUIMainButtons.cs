/*
 * While hidePaneTimer is positive, counts it down each frame and deactivates the play and ranking
 * containers when it reaches zero. Awake, which MUIManager.hideMainMenu also calls directly,
 * zeroes the timer and so cancels a pending hide.
 */
using UnityEngine;

public class MUIMainButtons : MonoBehaviour
{
    public GameObject playButtContainer;
    public GameObject    rankButtContainer;
    public GameObject    charButtContainer;

    private float hidePaneTimer;

	// Use this for initialization
	public void Awake ()
    {
        this.hidePaneTimer = 0;
	}
	
	// Update is called once per frame
	public void  Update ()
    {
        if (this.hidePaneTimer > 0)
        {
            this.hidePaneTimer-= Time.deltaTime;
            if (this.hidePaneTimer <= 0)
            {
                NGUITools.SetActive(this.playButtContainer, false);
                NGUITools.SetActive(this.rankButtContainer, false);
            }
        }
	}
}
