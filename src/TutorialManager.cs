/*
 * Runs the in-game tutorial as a step machine over the Tutorial enum's ordinals, held in
 * currTutorial. startTutorial schedules the first step, updateTutorial counts down two timers and
 * then runs a step's completion check, and showNextTip advances one ordinal and shows that step's
 * text, usually pausing until okButtonPressed. Coroutines for falls and colour-quest errors,
 * timeouts and successes set flags that okButtonPressed reads to pick the following step.
 * tutoIndex records a checkpoint so that a replay after welcome skips the steps already passed.
 */
using UnityEngine;
using System;
using System.Collections;


	[Serializable]	public class TutorialManager : MonoBehaviour
	{
		public GameObject leftCollider;
		public GameObject rightCollider;
		public PlayerFollower follower;
		/// <summary>
		/// Holds a Tutorial ordinal, or -1 before welcome has been shown.
		/// </summary>
		int currTutorial = -1;
		[NonSerialized]		public static TutorialManager instance;
		/// <summary>
		/// Delay before showNextTip runs; it only starts counting once goodMessageTimer has run
		/// out.
		/// </summary>
		float nextTutoTimer = 0;
		float goodMessageTimer = 0;
		[NonSerialized]		public static bool tutoPaused = false;
		/// <summary>
		/// Checkpoint ordinal, or -1 when none is set; after welcome, nextTip jumps here so the
		/// following step is the one after it.
		/// </summary>
		int tutoIndex = -1;
		public GameObject DevicePaneObj;
		GameObject sprV;
		GameObject sprH;
		public GameObject IndicatorsPaneObj;
		GameObject sprArrow;
		GameObject sprCircle;
		int sideTouchedCount = 0;
		[NonSerialized]		public static bool acelerated = false;
		[NonSerialized]		public static bool breaked = false;
		bool timeOut = false;
		bool cqSuccess = false;
		bool errorMessage = false;
		bool comboOk = false;
		public virtual void  Awake (){
			instance = this;
			// Each pane is active only while its child sprites are looked up, then hidden again
			// until startTutorial shows it.
			NGUITools.SetActive(DevicePaneObj,true);
			sprH = DevicePaneObj.transform.FindChild("SprH").gameObject;
			sprV = DevicePaneObj.transform.FindChild("SprV").gameObject;
			NGUITools.SetActive(DevicePaneObj,false);
			NGUITools.SetActive(IndicatorsPaneObj,true);
			sprArrow = IndicatorsPaneObj.transform.FindChild("indArrow").gameObject;
			sprCircle = IndicatorsPaneObj.transform.FindChild("indCircle").gameObject;
			NGUITools.SetActive(IndicatorsPaneObj,false);
			currTutorial = -1;
			tutoIndex = -1;
			// Side colliders and the follower work only in tutorial mode.
			NGUITools.SetActive(leftCollider,Configuration.instance.onTutorial);
			NGUITools.SetActive(rightCollider,Configuration.instance.onTutorial);
			follower.enabled = Configuration.instance.onTutorial;
		}

		public virtual void  updateTutorial (){
			// Once the fall message is up, timers and per-step checks stop until the level restarts.
			if(currTutorial == (int)Tutorial.fall || tutoPaused)return;
			// Timers take priority over step checks. For example, nextTip(3f,true) shows the good
			// text for 1 second, hides it, and then waits 3 more seconds before showNextTip, about
			// 4 seconds in all. While any timer runs, the checks below are skipped, so a check
			// that already fired cannot fire again.
			if(goodMessageTimer > 0){
				goodMessageTimer -= Time.deltaTime;
				if(goodMessageTimer < 0){
					GUITuto.instance.hideTuto();
				}
			}else if(nextTutoTimer > 0){
				nextTutoTimer -= Time.deltaTime;
				if(nextTutoTimer < 0){
					showNextTip();
				}
			}else{
				// Ordinals 1 and 2 are Tutorial.sides and Tutorial.acceleration, the only steps
				// completed by player actions rather than by the OK button.
				switch(currTutorial){
					case 1:
					updateSidesTutorial();
					break;
					case 2:
					updateAcelerationTutorial();
					break;
					default:
					break;
				}
			}
		}
		public virtual void  startTutorial (){
			// Starting at -1 makes the first showNextTip, 1 second later, land on welcome (0).
			currTutorial = -1;
			nextTip(1f);
			timeOut = false;
			cqSuccess = false;
			
			NGUITools.SetActive(DevicePaneObj,true);
			NGUITools.SetActive(sprH,false);
			NGUITools.SetActive(sprV,false);
			
			
			NGUITools.SetActive(IndicatorsPaneObj,true);
			NGUITools.SetActive(sprArrow,false);
			NGUITools.SetActive(sprCircle,false);
		}
		void  nextTip ( float time, bool showGood = false  ){
			// Example: if tutoIndex is 2 (acceleration), pressing OK on welcome sets the step to
			// 2, so the next tip opens CQ_start.
			if(currTutorial == (int)Tutorial.welcome && tutoIndex > 0){
				currTutorial = tutoIndex;
			}
			
			
			NGUITools.SetActive(sprH,false);
			NGUITools.SetActive(sprV,false);
			if(showGood){
				goodMessageTimer = 1f;
				string text = Localization.instance.Get("tuto_good");
				GUITuto.instance.showTutoText(text,false);
			}else{
				goodMessageTimer = 0;
				GUITuto.instance.hideTuto();
			}
			nextTutoTimer =  time;
		}
		void  showNextTip (){
			// The step advances by one ordinal, so the order of the Tutorial enum is the order of
			// the tutorial.
			currTutorial++;
			string tutosText = null;
			switch(currTutorial){
				case (int)Tutorial.welcome:
					sideTouchedCount = 0;
					// comboOk starts true and is cleared by any colour-quest error or combo
					// timeout.
					comboOk = true;
					acelerated = false;
					breaked = false;
					tutosText = Localization.instance.Get("tut_intro");
					GUITuto.instance.showTutoText(tutosText,true);
				break;
				case (int)Tutorial.sides:
					NGUITools.SetActive(sprH,true);
					tutosText = Localization.instance.Get("tut_sides");
					GUITuto.instance.showTutoText(tutosText,true);
					pauseTutorial();
				break;
				case (int)Tutorial.acceleration:
					// Later replays resume at acceleration.
					tutoIndex = (int)Tutorial.sides;
					acelerated = false;
					breaked = false;
					tutosText = Localization.instance.Get("tut_acceleration");
					GUITuto.instance.showTutoText(tutosText,true);
					NGUITools.SetActive(sprV,true);
					pauseTutorial();
				break;
				case (int)Tutorial.CQ_start:
					tutoIndex = (int)Tutorial.acceleration;
					LevelController.instance.colorQuestStart();
					nextTip(1f);
				break;
				case (int)Tutorial.CQ_1stTip:
					cqSuccess = false;
					timeOut = false;
					// Arms tutorialCQError to show at most one error message for this tip.
					errorMessage = true;
					// If an earlier round failed, the retry text is shown instead of the first
					// tip.
					if(comboOk)
						tutosText = Localization.instance.Get("tut_tip_1");
					else
						tutosText = Localization.instance.Get("tut_again");
					comboOk = true;
					GUITuto.instance.showTutoText(tutosText,true);
					NGUITools.SetActive(sprArrow,true);
					pauseTutorial();
				break;
				case  (int)Tutorial.CQ_comboTipIntro:
					LevelController.instance.colorQuestStart();
					nextTip(1f);
				break;
				case  (int)Tutorial.CQ_comboTip:
					cqSuccess = false;
					timeOut = false;
					errorMessage = true;
					comboOk = true;
					tutosText = Localization.instance.Get("tut_tip_1_ok");
					NGUITools.SetActive(sprCircle,true);
					GUITuto.instance.showTutoText(tutosText,true);
					pauseTutorial();
				break;
				// If comboOk is false, the step resets to acceleration so the next tip reruns
				// CQ_start and a fresh colour quest.
				case (int)Tutorial.completed:
					if(comboOk){
						tutosText = Localization.instance.Get("tut_completed");
						GUITuto.instance.showTutoText(tutosText,true);
						pauseTutorial();
					}else{
						tutosText = Localization.instance.Get("tut_combinations");
						GUITuto.instance.showTutoText(tutosText,true);
						currTutorial = (int)Tutorial.acceleration;
						nextTip(1f);
					}
				break;
			}
		}
		public virtual void  pauseTutorial (){
			tutoPaused = true;
			PlayerAnimations.instance.pauseAnimations();
		}
		public virtual void  unpauseTutorial (){
			tutoPaused = false;
			PlayerAnimations.instance.resumeAnimations();
		}
		
		public virtual void  okButtonPressed (){
			unpauseTutorial();
			GUITuto.instance.hideTuto();
			// Sides and acceleration need nothing further here, because updateTutorial's checks
			// advance them.
			switch(currTutorial){
				case (int)Tutorial.welcome:
					LevelController.instance.tutorialStartJumping();
					nextTip(1);
				break;
				case (int)Tutorial.CQ_1stTip:
					NGUITools.SetActive(sprArrow,false);
					// On a timeout, resetting to acceleration makes the next step CQ_start, which
					// restarts the colour quest.
					if(timeOut){
						timeOut = false;
						currTutorial = (int)Tutorial.acceleration;
						nextTip(1f);
					}else if(cqSuccess){
						cqSuccess = false;
						nextTip(2f);
						GUIManager.instance.resumeComboPaneTimer();
						NGUITools.SetActive(sprArrow,false);
					}
				break;
				case (int)Tutorial.CQ_comboTipIntro:
					nextTip(0.5f);
				break;
				case (int)Tutorial.CQ_comboTip:
					NGUITools.SetActive(sprCircle,false);
					// A combo timeout clears comboOk, so the next step, completed, loops back to
					// the colour quest.
					if(timeOut){
						timeOut = false;
						comboOk = false;
						nextTip(2f);
					}else if(cqSuccess){
						timeOut = false;
						nextTip(2f);
						GUIManager.instance.resumeComboPaneTimer();
						NGUITools.SetActive(sprArrow,false);
					}
				break;
				case (int)Tutorial.completed:
					finishTutorial();
				break;
				case (int)Tutorial.fall:
					LevelController.instance.StartCoroutine_Auto(LevelController.instance.restartGame());
				break;
			}
		}
		
		
		public virtual IEnumerator tutorialFall (){
			// Setting the fall ordinal, which lies outside the 0 to 7 sequence, stops
			// updateTutorial, so OK then leads only to restartGame.
			currTutorial = (int)Tutorial.fall;
			string text = Localization.instance.Get("tut_fall");
			GUITuto.instance.showTutoText(text,true);
			timeOut = false;
			cqSuccess = false;
			yield return new WaitForSeconds(0.1f);
			NGUITools.SetActive(DevicePaneObj,false);
			NGUITools.SetActive(IndicatorsPaneObj,false);
		}
		
		public virtual void  updateSidesTutorial (){
			// Advances on the third side touch, once the count exceeds 2.
			if(sideTouchedCount > 2)
			nextTip(3f,true);
		}
		
		public virtual void  tutorialSideTouch (){
			sideTouchedCount++;
		}
		public virtual void  updateAcelerationTutorial (){
			// Both flags must be true; this class only clears them.
			if(acelerated && breaked){
				nextTip(3,true);
			}
		}
		public virtual void  updateOnColorQuest (){
		}
		/// <summary>
		/// After 0.2 seconds, shows an error message only while errorMessage is armed, then disarms
		/// it. Clearing comboOk changes the retry text and the branch taken at completed.
		/// </summary>
		public virtual IEnumerator tutorialCQError (){
			yield return new WaitForSeconds(0.2f);
			if(errorMessage){
				comboOk = false;
				errorMessage = false;
				string text = null;
				switch(currTutorial){
					case (int)Tutorial.CQ_1stTip:
						text = Localization.instance.Get("tut_on_right_color");
						GUITuto.instance.showTutoText(text,true);
						pauseTutorial();
					break;
					case (int)Tutorial.CQ_comboTip:
						text = Localization.instance.Get("tut_combo_decreased");
						GUITuto.instance.showTutoText(text,true);
						NGUITools.SetActive(sprCircle,true);
						pauseTutorial();
					break;
				}
			}
		}
		/// <summary>
		/// Sets timeOut so that okButtonPressed sends the player back instead of forward.
		/// </summary>
		public virtual IEnumerator tutorialCQTimeOut (){
			yield return new WaitForSeconds(0.2f);
			string text = null;
			switch(currTutorial){
				case (int)Tutorial.CQ_1stTip:
					text = Localization.instance.Get("tut_time_out");
					GUITuto.instance.showTutoText(text,true);
					pauseTutorial();
					timeOut = true;
				break;
				case (int)Tutorial.CQ_comboTip:
					text = Localization.instance.Get("tut_combo_loss");
					GUITuto.instance.showTutoText(text,true);
					pauseTutorial();
					timeOut = true;
				break;
			}
		}
		
		/// <summary>
		/// Freezes the combo timer until OK resumes it. For example, with points 150 the "_X_"
		/// marker in the tut_x_points text becomes "150".
		/// </summary>
		public virtual IEnumerator tutorialCQOk (int points){
			yield return new WaitForSeconds(0.4f);
			string text = null;
			GUIManager.instance.freezeComboPaneTimer();
			NGUITools.SetActive(sprArrow,true);
			switch(currTutorial){
				case (int)Tutorial.CQ_1stTip:
					text = Localization.instance.Get("tut_x_points");
					text = text.Replace("_X_",string.Empty+ (points));
					GUITuto.instance.showTutoText(text,true);
					pauseTutorial();
					cqSuccess = true;
				break;
				case (int)Tutorial.CQ_comboTip:
					text = Localization.instance.Get("tut_combo_success");
					GUITuto.instance.showTutoText(text,true);
					pauseTutorial();
					cqSuccess = true;
				break;
			}
		}
		
		/// <summary>
		/// tutoPaused is static, so it must be cleared before the scene changes, or the flag would
		/// still be set on the next load.
		/// </summary>
		public virtual void  finishTutorial (){
			MemoryManager.saveTutorialPlayed();
			Configuration.instance.onTutorial = false;
			tutoPaused = false;
			ScenesManager.getInstance().switchToScene((int)Scenes.mainMenu,true);
		}




































		public virtual void  Main (){}
	}
	/// <summary>
	/// Ordinals 0 to 7 give the step order that showNextTip follows. fall is set to 200 so that
	/// incrementing never reaches it.
	/// </summary>
	[Serializable]	public enum Tutorial{
		welcome,
		sides,
		acceleration,
		CQ_start,
		CQ_1stTip,
		CQ_comboTipIntro,
		CQ_comboTip,
		completed,
		fall = 200,
	}
