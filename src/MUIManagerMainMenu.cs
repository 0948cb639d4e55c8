/*
 * On Start, puts the menu in its main state: back button and indicator hidden, and config, social
 * and centre panes shown.
 */
using UnityEngine;

public partial class MUIManager
{
	public void Start ()
	{
		this.showMainMenu();
	}

	private void showMainMenu ()
	{
		// The current menu id is set before the panes change.
		this.currMenu = (int)MenuIds.main;
		this.showBack = false;
		NGUITools.SetActive(this.buttBack, false);
		this.hideIndicator();
		this.configButtons.show();
		this.socialButtons.show();
		this.centerPane.showAll();
	}

	private void showIndicator ()
	{
		NGUITools.SetActive(this.menuIndicator, true);
	}
}
