/*
 * Language menu: each setter writes a code to the shared Localization component and shows the
 * matching flag on the indicator sprite. Picking br, fr, it or gr sets rollBack, so closing the
 * menu switches back to English. Only en and sp stay selected after hide.
 */
using UnityEngine;

public class MUILanguage : MonoBehaviour
{
	public GameObject		langMenuContainer;

	public UISprite indicator;

	private Localization localization;
    /// <summary>
    /// True after a setter other than setEnglish or setSpanish ran. setEnglish and setSpanish clear
    /// it.
    /// </summary>
    private bool rollBack;

	// Use this for initialization
	public void  Awake (){
        NGUITools.SetActive(this.langMenuContainer, false);
		this.localization = (Localization)GameObject.Find("Localization").GetComponent(typeof(Localization));
        this.rollBack = false;
	}

	public void  show (){
        NGUITools.SetActive(this.langMenuContainer, true);
	}

	public void  hide (){
        // For example, choosing French and then closing the menu leaves currentLanguage at "en".
        if (this.rollBack) this.setEnglish();
        NGUITools.SetActive(this.langMenuContainer, false);
	}

	public void  setEnglish (){

		// The icon name follows the "Lang_<code>_icon" pattern that MUIConfigButtons.setFlag also
		// builds.
		this.localization.currentLanguage = "en";
		indicator.spriteName = "Lang_en_icon";
        this.rollBack = false;
	}

	public void  setSpanish (){
	
			this.localization.currentLanguage = "sp";
            indicator.spriteName = "Lang_sp_icon";
            this.rollBack = false;

	}
	public void  setPortuguese (){

		this.localization.currentLanguage = "br";
        indicator.spriteName = "Lang_br_icon";
        this.rollBack = true;
	}
	public void  setFrench (){

		this.localization.currentLanguage = "fr";
		indicator.spriteName = "Lang_fr_icon";
        this.rollBack = true;
	}
	public void  setItalian (){

		this.localization.currentLanguage = "it";
        indicator.spriteName = "Lang_it_icon";
        this.rollBack = true;
	}
	public void  setGerman (){

		this.localization.currentLanguage = "gr";
        indicator.spriteName = "Lang_gr_icon";
        this.rollBack = true;
	}

}
