/*
 * On any trigger contact, plays the box-open sound, unlocks the treasure by its id, hides this
 * object and advances the shared daily-mission counter, then shows the daily mission panel.
 */
using UnityEngine;
using SimpleJSON;
public class TreasureTrigger : MonoBehaviour {
	public string treasureId="4000";
	private AudioSource treasureSound;
	
	private void Awake(){
		if(GetComponent<Item01Trigger>()==null){
			treasureSound = GameObject.Find("Music/UI_box_open").GetComponent<AudioSource>();
		}
	}

	private void OnTriggerEnter(){
		if(treasureSound != null){
			treasureSound.Play();
		}
		TreasureItem.SetUnlockById(treasureId);
		gameObject.SetActive(false);

		
		int daily = DailyOnLine.self.DailyMissionComplete;
		if(daily >=7){
			return;
		}
		
		// An id of 40001 adds no progress, and a counter already at 7 or more is left alone.
		int type = int.Parse(treasureId)-40000;
		if(type==1){
			return;
		}
		// The step grows with progress: 0 becomes 1, 1 or 2 add 2, and 3 to 6 add 4, so 2 goes to
		// 4.
		if(daily<1){
			DailyOnLine.self.DailyMissionComplete++;
		}else if(daily<3){
			DailyOnLine.self.DailyMissionComplete=DailyOnLine.self.DailyMissionComplete+2;
		}else if(daily<7){
			DailyOnLine.self.DailyMissionComplete=DailyOnLine.self.DailyMissionComplete+4;
		}
		
		DailyMissionPanel.self.ShowDialog();
	}
}
