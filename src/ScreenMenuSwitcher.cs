/*
 * setMenuScreen deactivates the main-menu UI, scene-selection UI, character-selection UI and
 * character model, then reactivates only the main menu and the model. Start and Update are empty.
 */
using UnityEngine;

public class ScreenMenuSwitcher : MonoBehaviour
{

    public GameObject MainMenuUI;
    public GameObject SceneSelectionUI;
    public GameObject CharSelectionUI;
    public GameObject CharModel;

    // Use this for initialization
    public void Start ()
    {
	
	}

    // Update is called once per frame
    public void Update()
    {

    }

    /// <summary>
    /// Clears all four screens so that setMenuScreen can then show a known set.
    /// </summary>
    private void hideAll()
    {
        NGUITools.SetActive(this.MainMenuUI, false);
        NGUITools.SetActive(this.SceneSelectionUI, false);
        NGUITools.SetActive(this.CharSelectionUI, false);
        NGUITools.SetActive(this.CharModel, false);
    }

    public void setMenuScreen()
    {
        this.hideAll();
        NGUITools.SetActive(this.MainMenuUI, true);
        NGUITools.SetActive(this.CharModel, true);
    }

    



}
