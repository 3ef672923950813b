/*
 * A quit-run confirmation. Cancel just closes it. Confirm closes it, restarts the player, hides
 * the fail and pause panels and shows the main panel.
 */
using UnityEngine;

public class DialogExit : MonoBehaviour {

	void Cancel()
	{
		gameObject.SetActive(false);
	}
	
	void Confirm()
	{
		gameObject.SetActive(false);
		Player.self.Restart();
		PanelManager.self.failPanel.SetActive(false);
		PanelManager.self.pausePanel.SetActive(false);
		PanelManager.self.mainPanel.SetActive(true);
	}
}
