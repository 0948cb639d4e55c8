/*
 * Shows and hides the info panel, enabling its scroll collider only while visible and logging each
 * opening through MemoryManager.
 */
using UnityEngine;

public class MUIInfo : MonoBehaviour
{
	public GameObject       infoUI;
	public BoxCollider      scrollController;

	// Use this for initialization
	public void  Awake (){
        NGUITools.SetActive(this.infoUI,  false);

	}

	public void  show (){
        NGUITools.SetActive( this.infoUI, true);
		this.scrollController.enabled = true;
        MemoryManager.logInfo();
	}

	public void  hide (){
        this.scrollController.enabled = false;
        NGUITools.SetActive( this.infoUI,  false);
	}
}
