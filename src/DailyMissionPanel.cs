/*
 * Shows a short popup with today's three treasure goals and marks how many are complete, reading
 * everything from DailyOnLine.self. ShowDialog sets the sprites and marks, then fades and scales
 * the dialog in. It then starts HideDialog, which plays both tweens in reverse after two seconds
 * and deactivates the dialog one second later. DailyOnLine.self must already be assigned before
 * ShowDialog runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// mission panel
/// </summary>
public class DailyMissionPanel : MonoBehaviour {
	
	public static DailyMissionPanel self;
	
	public GameObject dialog;
	
	public UISprite[] treasureSprites;
	public GameObject[] completeSprites;
	
	/// <summary>
	/// The show tween goes from these values to the "to" values, and HideDialog plays the same
	/// endpoints backwards.
	/// </summary>
	public Color fromColor;
	public Color toColor;
	
	public Vector3 fromScale;
	public Vector3 toScale;
	
	void Awake () {
		self = this;
	}
	
	public void ShowDialog(){
		// Nothing is shown unless DailyOnLine raised the new-day flag. The flag is not cleared
		// here, so later calls show the popup again.
		if(DailyOnLine.self.FirstPlayToday == 0){
			return;
		}
		
		dialog.SetActive(true);
		
		// Indices are padded to two digits, so index 7 gives the sprite name treasures07.
		// DailyOnLine draws them from 2 to 30.
		treasureSprites[0].spriteName = "treasures" + string.Format("{0:D2}",DailyOnLine.self.DailyMissionIndex1);
		treasureSprites[1].spriteName = "treasures" + string.Format("{0:D2}",DailyOnLine.self.DailyMissionIndex2);
		treasureSprites[2].spriteName = "treasures" + string.Format("{0:D2}",DailyOnLine.self.DailyMissionIndex3);
		
		int miNum = DailyOnLine.self.DailyMissionComplete;
		
		// The completion count picks the marks by threshold: 0 shows none, 1 or 2 shows the first,
		// 3 to 6 shows the first two, and 7 or more shows all three.
		if(miNum < 1){
			completeSprites[0].SetActive(false);
			completeSprites[1].SetActive(false);
			completeSprites[2].SetActive(false);
		}else if(miNum < 3){
			completeSprites[0].SetActive(true);
			completeSprites[1].SetActive(false);
			completeSprites[2].SetActive(false);
		}else if(miNum < 7){
			completeSprites[0].SetActive(true);
			completeSprites[1].SetActive(true);
			completeSprites[2].SetActive(false);
		}else{
			completeSprites[0].SetActive(true);
			completeSprites[1].SetActive(true);
			completeSprites[2].SetActive(true);
		}
				
		TweenColor.Begin(dialog, 0.5f, fromColor, toColor);
		TweenScale.Begin(dialog, 0.5f, fromScale, toScale);
		
		// The coroutine needs this object to stay active. A second call before it finishes starts
		// another, overlapping hide.
		StartCoroutine(HideDialog());
	}
	
	
	IEnumerator HideDialog(){
		yield return new WaitForSeconds(2f);
		TweenColor.Begin(dialog, 0.5f, toColor, fromColor);
		TweenScale.Begin(dialog, 0.5f, toScale, fromScale);
		
		yield return new WaitForSeconds(1f);
		
		dialog.SetActive(false);
		
	}

}
