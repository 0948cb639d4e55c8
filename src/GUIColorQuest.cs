using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class GUIColorQuest : MonoBehaviour
{
	public GameObject colorQuestPaneObj;
	public GameObject comboPaneObj;
	public UIFilledSprite sprTimer;
	public UIFilledSprite sprTimerWrong;
	public UISprite sprColor;
	public GameObject comboLbl;
	public GameObject pointsLbl;
	public UILabel pointsAchieveLabel;
	public UILabel comboMultiplierLabel;
	public GameObject timeOutLabel;
	public ParticleEmitter comboEmmiter;
	private bool onColorQuest;
	private int questPoints;
	/// <summary>
	/// Seconds left before the color quest pane starts hiding. A value of zero or below means no
	/// hide is pending, because Update only counts down positive values.
	/// </summary>
	private float hideColorQuestPaneTimer;
	public float playBackComboPaneTimer;
	private float hideComboPaneTimer;
        
	/// <summary>
	/// Clearing both timers cancels any hide still pending in Update, so the panes stay off after
	/// they are switched off here.
	/// </summary>
	public virtual void reset()
	{
		hideColorQuestPaneTimer = 0;
		playBackComboPaneTimer = 0;
		NGUITools.SetActive(colorQuestPaneObj, false);
		NGUITools.SetActive(comboPaneObj, false);
	}
        
	/// <summary>
	/// The points argument is not read here. The combo label shows only for combos above one: combo
	/// 1 hides it, and combo 2 shows it as x2.
	/// </summary>
	public virtual void start(int points, int combo)
	{
		hideColorQuestPaneTimer = 0;
		playBackComboPaneTimer = 0;
		NGUITools.SetActive(colorQuestPaneObj, true);
		NGUITools.SetActive(timeOutLabel, false);
		NGUITools.SetActive(comboPaneObj, true);
		NGUITools.SetActive(pointsLbl, false);
		NGUITools.SetActive(comboLbl, combo > 1);
		decreaseCombo(combo);
		this.sprColor.color = ColorManager.getColor(LevelController.instance.getQuestColor());
		this.sprTimer.color = this.sprColor.color;
		// The timer bar starts full, and Update shrinks it as the level's quest timer runs down.
		this.sprTimer.fillAmount = 1;
	}
        
	public virtual void Update()
	{
		if (LevelController.isOnColorQuest())
			this.sprTimer.fillAmount = LevelController.instance.getColorQuestTimer() / LevelController.instance.QUEST_TIME;
		if (hideColorQuestPaneTimer > 0)
		{
			hideColorQuestPaneTimer -= Time.deltaTime;
			// The pane is hidden only after a further 0.3-second wait inside deactivateColorPane.
			if (hideColorQuestPaneTimer <= 0)
				StartCoroutine(deactivateColorPane());
		}
		if (playBackComboPaneTimer > 0)
		{
			playBackComboPaneTimer -= Time.deltaTime;
			if (playBackComboPaneTimer <= 0)
				NGUITools.SetActive(comboPaneObj, false);
		}
	}
        
	private System.Collections.IEnumerator deactivateColorPane()
	{
		yield return new WaitForSeconds(0.3f);
		NGUITools.SetActive(colorQuestPaneObj, false);
	}
        
	/// <summary>
	/// Run this with StartCoroutine. It first sets the hide timers that Update acts on, then plays
	/// the result sequence across frames and waits.
	/// </summary>
	public virtual System.Collections.IEnumerator success(int points, int combo)
	{
		hideColorQuestPaneTimer = 0.1f;
		playBackComboPaneTimer = 3;
            
		for(int i = 0; i < 6; i++)
		{
			// Finds the objects named sprMark0 to sprMark5 and tints each one with the color of
			// its index, one mark per frame.
			UIWidget sprMark = (UIWidget) GameObject.Find(Boo.Lang.Runtime.RuntimeServices.op_Addition("sprMark", Boo.Lang.Runtime.RuntimeServices.op_Addition("", i))).GetComponent(typeof(UIWidget));
			switch(Boo.Lang.Runtime.RuntimeServices.op_Addition("", i))
			{
				case "0":
					sprMark.color = ColorManager.getColor(0);
					break;
				case "1":
					sprMark.color = ColorManager.getColor(1);
					break;
				case "2":
					sprMark.color = ColorManager.getColor(2);
					break;
				case "3":
					sprMark.color = ColorManager.getColor(3);
					break;
				case "4":
					sprMark.color = ColorManager.getColor(4);
					break;
				case "5":
					sprMark.color = ColorManager.getColor(5);
					break;
			}
			// Only a mark whose tint equals color 0 is placed at x 65 and sprung toward x -200.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(sprMark.color, ColorManager.getColor(0)))
			{
				SpringPosition.Begin(sprMark.gameObject, new Vector3(-200, 0, 0), 13);
				sprMark.transform.localPosition = new Vector3(65, 0, 0);
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.1f);
		NGUITools.SetActive(comboLbl, true);
		yield return new WaitForSeconds(0.8f);
		NGUITools.SetActive(pointsLbl, true);
		int totalPoints = Level.instance.getPoints();
			
		// Counts the label up in 20 steps of 0.05 seconds. With points 100 it shows
		// totalPoints-100, then totalPoints-95, and so on up to totalPoints-5.
		for(int t = 0; t < 20; t++)
		{
			this.pointsAchieveLabel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("", totalPoints - (points - (points / 20) * t));
			yield return new WaitForSeconds(0.05f);
		}
		// Integer division can leave a gap before the final step (points 30 steps by 1 and stops
		// at totalPoints-11), so the exact total is written last.
		this.pointsAchieveLabel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("", totalPoints);
            
		yield return new WaitForSeconds(0.2f);
		this.comboMultiplierLabel.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("x", combo);
	}
        
	public virtual void decreaseCombo(int newcombo)
	{
		this.comboLbl.GetComponent<UILabel>().text = Boo.Lang.Runtime.RuntimeServices.op_Addition("x", newcombo);
	}
        
	/// <summary>
	/// The 1.5 duration is truncated to 1 when passed to showMessage. The one-second hide timer
	/// keeps the time-out label visible for a while before the pane closes.
	/// </summary>
	public virtual void timeOut(bool lostCombo)
	{
		float timer = 1.5f;
		if(lostCombo)
			GUIManager.instance.showMessage(Localization.instance.Get("gp_lostCombo"), "[FB0000]", (int) timer, false);
		else
			GUIManager.instance.showMessage(Localization.instance.Get("gp_oh"), "[FB0000]", (int) timer, false);
            
		this.sprTimer.color = ColorManager.getColor(0);
		this.sprColor.color = ColorManager.getColor(0);
		hideColorQuestPaneTimer = 1;
		NGUITools.SetActive(comboLbl, false);
		NGUITools.SetActive(pointsLbl, false);
		NGUITools.SetActive(timeOutLabel, true);
	}
        
	/// <summary>
	/// Unlike timeOut, this hides the pane almost at once and leaves the combo, points and time-out
	/// labels as they are.
	/// </summary>
	public virtual void die(string message)
	{
		float timer = 1.5f;
		GUIManager.instance.showMessage(message, "[FB0000]", (int) timer, false);
		this.sprTimer.color = ColorManager.getColor(0);
		this.sprColor.color = ColorManager.getColor(0);
		hideColorQuestPaneTimer = 0.1f;
	}
        
	public virtual void pause()
	{
		NGUITools.SetActive(colorQuestPaneObj, false);
	}
        
	/// <summary>
	/// Shows the quest pane again with the time-out label cleared. It does not restore the combo or
	/// points labels.
	/// </summary>
	public virtual void resume()
	{
		NGUITools.SetActive(colorQuestPaneObj, true);
		NGUITools.SetActive(timeOutLabel, false);
	}
        
	public virtual void Main()
	{
	}
}
