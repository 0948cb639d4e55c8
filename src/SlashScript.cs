using UnityEngine;

/// <summary>
/// Loads the main menu on the first Update after Start. Waiting for Update lets the scene finish its
/// first frame.
/// </summary>
public class SlashScript : MonoBehaviour
{

    private bool finalizeScene;

	// Use this for initialization
	public void Start ()
    {
        this.finalizeScene = true;
	}
	
	// Update is called once per frame
	public void  Update ()
    {
        if (this.finalizeScene)
        {
            ScenesManager.getInstance().switchToScene((int)Scenes.mainMenu, false);
            this.finalizeScene = false;
        }
	}
}
