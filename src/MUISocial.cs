/*
 * Social pane with Facebook and Twitter buttons. show activates the pane and plays both pop clips
 * forward. hide plays them backwards and starts a 0.5 s timer, after which Update deactivates the
 * pane. Calling show in the meantime zeroes the timer and cancels that deactivation.
 */
using UnityEngine;

public class MUISocial : MonoBehaviour
{

    public GameObject socialPane;
    public GameObject buttFB;
    public GameObject buttTW;

    private float hidePaneTimer;

    // Use this for initialization
    public void Awake ()
    {
        NGUITools.SetActive(this.socialPane, false);
        this.hidePaneTimer = 0;
    }

    public void Update ()
    {
        if (this.hidePaneTimer > 0)
        {
            this.hidePaneTimer -= Time.deltaTime;
            if (this.hidePaneTimer <= 0) NGUITools.SetActive(this.socialPane, false);
        }
    }

    public void show ()
    {
        NGUITools.SetActive(this.socialPane, true);
        // Zeroing the timer cancels a deactivation still pending from an earlier hide.
        this.hidePaneTimer = 0;

        this.buttFB.animation["PopFB"].speed = 1;
        this.buttFB.animation["PopFB"].time = 0;
        this.buttFB.animation.Play();
        this.buttTW.animation["PopTW"].speed = 1;
        this.buttTW.animation["PopTW"].time = 0;
        this.buttTW.animation.Play();

    }

    public void hide ()
    {
        // Speed -1 with time at the clip length plays each pop clip backwards from its end.
        this.buttFB.animation["PopFB"].speed = -1;
        this.buttFB.animation["PopFB"].time = this.buttFB.animation["PopFB"].length;
        this.buttFB.animation.Play("PopFB");
        this.buttTW.animation["PopTW"].speed = -1;
        this.buttTW.animation["PopTW"].time = this.buttTW.animation["PopTW"].length;
        this.buttTW.animation.Play("PopTW");

        // The pane is deactivated 0.5 s later, whatever the clip lengths are.
        this.hidePaneTimer = 0.5f;

    }

    public void facebookLikeIt()
    {
        Application.OpenURL("http://www.facebook.com/StudioLikeitTest");
    }

}
