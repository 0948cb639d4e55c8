/*
 * Coordinates the main menu and fetches its sibling pane components in Awake. currMenu records the
 * open pane. Each show method acts only from the main menu: it starts hideMainMenu, records the
 * new pane and shows it. back hides whichever pane is open and calls showMainMenu. The back button
 * is hidden when a pane opens and reappears in Update once the config-button animations stop.
 */
using UnityEngine;
using System.Collections;

public partial class MUIManager : MonoBehaviour
{

    /// <summary>
    /// Sibling components on this GameObject, fetched once in Awake and driven through their show
    /// and hide methods.
    /// </summary>
    private MUICenterPane centerPane;
	private MUIConfigButtons configButtons;
    private MUISocial socialButtons;
	private MUIMainButtons mainButtons;
	private MUIInfo infoMenu;
	private MUILanguage langMenu;
    private MUIRanking rankMenu;
	private MUILevelSelection lvlMenu;
    private MUICharSelection charMenu;
    /// <summary>
    /// Open pane, as a MenuIds value.
    /// </summary>
    private int currMenu;

    /// <summary>
    /// Deactivated by hideMainMenu and reactivated by Update after the config buttons finish
    /// animating.
    /// </summary>
    public GameObject buttBack;
    public GameObject menuIndicator;
	public GameObject closeIndicator;

    public AudioSource musicMenu;

    /// <summary>
    /// Set by hideMainMenu and cleared by Update once the back button has been reactivated.
    /// </summary>
    private bool showBack;

	// Use this for initialization
	public void Awake ()
    {
        // Keeps the device screen from dimming while the menu scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		this.configButtons = (MUIConfigButtons)this.GetComponent(typeof(MUIConfigButtons));
        this.socialButtons = (MUISocial)GetComponent(typeof(MUISocial));
		this.mainButtons = (MUIMainButtons)GetComponent(typeof(MUIMainButtons));
		this.infoMenu = (MUIInfo)GetComponent(typeof(MUIInfo));
		this.langMenu = (MUILanguage)GetComponent(typeof(MUILanguage));
        this.rankMenu = (MUIRanking)GetComponent(typeof(MUIRanking));
        this.lvlMenu = (MUILevelSelection)GetComponent(typeof(MUILevelSelection));

		this.centerPane = (MUICenterPane)GetComponent(typeof(MUICenterPane));
        this.charMenu = (MUICharSelection)GetComponent(typeof(MUICharSelection));
	}
	
	public void OnDestroy ()
    {
	}
	
	// Update is called once per frame
	public void Update ()
    {
        // Waits for the config buttons' closing animation before the back button appears.
        if (this.showBack && !this.configButtons.buttonsAnimating())
        {
            NGUITools.SetActive(this.buttBack, true);
            this.showBack = false;
        }
	}

	/// <summary>
	/// Does nothing on the main menu. For the character pane, the selection is saved after hide has
	/// logged it.
	/// </summary>
	public void back(){
		if (this.currMenu != (int)MenuIds.main) {
			switch (currMenu)
			{
			case (int)MenuIds.info: infoMenu.hide(); break;
			case (int)MenuIds.language: langMenu.hide(); break;
            case (int)MenuIds.character: charMenu.hide();
                MemoryManager.savePlayerCharacterSelection(Configuration.currChar);
                break;
			case (int)MenuIds.ranking: rankMenu.hide(); break;
			case (int)MenuIds.level: lvlMenu.hide(); break;
            default: break;
			}
			showMainMenu();
		}
	}

    private void hideIndicator ()
	{
		NGUITools.SetActive(this.menuIndicator, false);
	}

	/// <summary>
	/// Runs as a coroutine. animated = true shows the social buttons and false hides them. Calling
	/// mainButtons.Awake zeroes its hide timer. The final short wait runs after all the work, so
	/// nothing happens after it.
	/// </summary>
	public IEnumerator hideMainMenu (bool animated)
	{
        this.showBack = true;
        NGUITools.SetActive(this.buttBack, false);

       
		this.configButtons.hide();

        if(!animated) this.socialButtons.hide();
        else this.socialButtons.show();

		this.mainButtons.Awake();
		yield return new WaitForSeconds(0.001f);
	}

	public void showInfo(){
		if(this.currMenu == (int)MenuIds.main) {
			// The pane is recorded and shown right after the coroutine starts. A second press
			// while a pane is open fails the check above and does nothing.
			this.StartCoroutine(this.hideMainMenu(true));
			this.currMenu = (int)MenuIds.info;
			this.infoMenu.show();
			this.showIndicator();
		}
	}

	public void  showLang ()
	{
		if(this.currMenu == (int)MenuIds.main)
		{
			this.StartCoroutine(this.hideMainMenu(true));

			this.currMenu = (int)MenuIds.language;
			this.langMenu.show();
			this.showIndicator();
		}
	}

    public void showCharSelection()
    {
        if (this.currMenu == (int)MenuIds.main)
        {
            this.StartCoroutine(this.hideMainMenu(true));

            this.currMenu = (int)MenuIds.character;
            this.charMenu.show();
        }
    }

   	public void  showRank ()
	{
		if(this.currMenu == (int)MenuIds.main)
		{
			this.StartCoroutine(this.hideMainMenu(false));
            this.centerPane.hideAll(false);
			this.currMenu = (int)MenuIds.ranking;
			this.rankMenu.show();
		}
	}

    public void showLevel()
    {
        // The tutorial check comes first: when it is due, the tutorial runs and the level menu is
        // not opened, whatever currMenu is.
        if (Configuration.instance.mustShowTuto()) this.PlayTutorial();
        else if (this.currMenu == (int)MenuIds.main)
        {
            this.StartCoroutine(this.hideMainMenu(false));
            this.currMenu = (int)MenuIds.level;
            this.centerPane.hideAll(true);
            this.lvlMenu.show();
        }
    }
	
    public void SoundOn()
    {
        this.musicMenu.Play();
    }

    public void SoundOff()
    {
        this.musicMenu.Stop();
    }

    public void PlayTutorial()
    {
        Configuration.instance.showTutorialScreen();
    }

	public void fbLikeIt()
    {
        SocialManager.instance.fbLikeIt();
	}

	public void twLikeIt()
    {
        SocialManager.instance.twLikeIt();
	}
}
