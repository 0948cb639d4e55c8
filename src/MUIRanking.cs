/*
 * Ranking panel with Easy, Medium and Hard tabs. show enables scrolling and opens Easy, and each
 * tab runs the changeSelection coroutine. The coroutine hides all tab buttons, activates the panel
 * and waits 0.2 s. It then shows the On button for the chosen tab and Off for the others, and
 * rebuilds one label per level in that tier with the level's localized name and stored best score.
 * hide disables scrolling and deactivates the panel.
 */
using UnityEngine;
using System.Collections;

public class MUIRanking : MonoBehaviour
{
    public GameObject       rankUI;
	public GameObject       rankTable;
	public GameObject       rankingContainer;
    public BoxCollider      scrollController;

    public GameObject rankRowPrefab;
    public GameObject rankNoDataPrefab;
    private int rankIdSelected;

	public GameObject buttEasyOn;
	public GameObject buttEasyOff;
	public GameObject buttMedOn;
	public GameObject buttMedOff;
	public GameObject buttExtOn;
	public GameObject buttExtOff;

	public CamAutoScroll cam;


	// Use this for initialization
	public void Awake ()
    {
        NGUITools.SetActive(this.rankingContainer, false);
		NGUITools.SetActive(this.rankUI, false);
	}

	/// <summary>
	/// Coroutine: rankId 0, 1 and 2 select Easy, Medium and Hard.
	/// </summary>
	private IEnumerator changeSelection (int rankId)
	{
		buttEasyOn.SetActive(false);
		buttEasyOff.SetActive(false);
		buttMedOn.SetActive(false);
		buttMedOff.SetActive(false);
		buttExtOn.SetActive(false);
		buttExtOff.SetActive(false);
		

        NGUITools.SetActive(this.rankUI, true);

        NGUITools.SetActive(this.rankingContainer, true);

      // All tab buttons stay hidden during this 0.2 s wait.
      yield return new WaitForSeconds(0.2f);

		buttEasyOn.SetActive(rankId == 0);
		buttEasyOff.SetActive(rankId != 0);
		buttMedOn.SetActive(rankId == 1);
		buttMedOff.SetActive(rankId != 1);
		buttExtOn.SetActive(rankId == 2);
		buttExtOff.SetActive(rankId != 2);
		int count = 0;
		int start = 0;
		int ids = 0;
		float posY = 0.0035f;
		
		// start offsets the level index per tier, and count is the tier array's length. For
		// example, Medium with 8 entries reads levels 8 to 15. Any other rankId leaves count at 0,
		// so no rows are built and every Off button shows.
		if(rankId == 0)
		{
			count = Configuration.lvlOpenEasy.Length;
			start = 0;
		}
		else if(rankId == 1)
		{
			count = Configuration.lvlOpenMed.Length;
			start = 8;
		}
		else if(rankId == 2)
		{
			count = Configuration.lvlOpenExt.Length;
			start = 16;
		}

		// Each call replaces the label rows in rankingContainer.
		foreach(Transform row in rankingContainer.transform) Destroy(row.gameObject);
		// ids counts from 0 alongside i, so ids + start always equals i.
		for(int i = start; i < count + start; i++)
		{
			GameObject lvlHolder = NGUITools.AddChild(rankingContainer);
			lvlHolder.transform.localScale = Vector3.one;
			lvlHolder.transform.localPosition = Vector3.zero;
			lvlHolder.transform.localRotation = Quaternion.identity;

			UILabel lbl = (UILabel)lvlHolder.AddComponent("UILabel");
			lbl.font = (UIFont)Resources.Load("_nova/cg_RA_Font") ;
			lbl.material = (Material)Resources.Load("_nova/FontMaterial") ;
			lbl.overflowMethod = UILabel.Overflow.ResizeHeight;
			lbl.lineWidth = 0;
			lbl.autoResizeBoxCollider = true;
			lbl.pivot = UIWidget.Pivot.Center;
			lbl.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
			// Rows stack downward 0.0065 apart from 0.0035. The third row sits at 0.0035 - 2 ×
			// 0.0065 = -0.0095.
			lbl.transform.localPosition = new Vector3(0, posY, 0);
			lbl.applyGradient = true;
			lbl.gradientTop = new Color32(241,56,4,255);
			lbl.gradientBottom = new Color32(246,118,4,255);
			lbl.effectStyle = UILabel.Effect.Shadow;
			
			// The localized level name also serves as the MemoryManager key for that level's best
			// score.
			string name = Localization.instance.Get("mm_ranking_lvl_" + (ids + start));
			int scoreMax = MemoryManager.getMemInt(name);
			
			// A stored score of 0 is shown as "-", e.g. "Name -". Otherwise the number is
			// appended, e.g. "Name 1200".
			if (scoreMax == 0)
				name =  name + " -";
			else
				name =  name + " " + scoreMax;
				
			lbl.text = name;
			ids = ids + 1;
			posY = posY - 0.0065f;
			
			
			
		}
               
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.01f);
	}

	/// <summary>
	/// Opening the panel always starts on the Easy tab.
	/// </summary>
	public void show ()
	{
		this.scrollController.enabled = true;
		this.showEasy();
	}

	public void  hide ()
	{
        this.scrollController.enabled = false;
        NGUITools.SetActive(this.rankingContainer, false);
        NGUITools.SetActive( this.rankUI,  false);
    }

	public void showEasy()
	{
		Debug.Log("Show easy");
		StartCoroutine(this.changeSelection(0));
	}
	public void showMedium()
	{
		Debug.Log("Show med");
		StartCoroutine(this.changeSelection(1));
	}
	public void  showHard()
	{
		Debug.Log("Show hard");
		StartCoroutine(this.changeSelection(2));
	}
    

}
