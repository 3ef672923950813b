/*
 * ClickStart calls StartRun on smoothfollow.self; pressing Escape calls PanelManager's
 * ShowGameExit.
 */
using UnityEngine;

public class BetaPanel : MonoBehaviour {

	public GameObject achievementObj;
	public GameObject leaderboardObj;

	void ClickStart(){
		smoothfollow.self.StartRun();
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			PanelManager.self.ShowGameExit();
		}
	}
}
