/*
 * Treasure definition with a read-only unlocked flag kept in encoded PlayerPrefs. SetUnlockById
 * sets an id's flag to 1 once and counts it in CurTreasure. CurTreasure drives four achievement
 * thresholds through PanelManager.self.
 */
using UnityEngine;

[System.Serializable]
public class TreasureItem {
	[SerializeField] public string id;
	[SerializeField] public string name;
	[SerializeField] public string description;
	[SerializeField] public string imageName;
	
	public int Unlocked{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(id + "_unlocked"),MD5Code.Encode("0"))));
		}
	}
	
	public static void SetUnlockById(string _id){
		
		int unlocked = int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(_id + "_unlocked"),MD5Code.Encode("0"))));
		if(unlocked != 1){
			PlayerPrefs.SetString(MD5Code.Encode(_id + "_unlocked"), MD5Code.Encode ("1"));
			
			// Counted only on an id's first unlock, so repeat calls for the same id add nothing.
			CurTreasure ++;
			
			// Every threshold already reached is reported again on each new unlock. For example,
			// at a count of 31 the first three achievements are all requested.
			if(CurTreasure >= 5){
				PanelManager.self.AchievementUnlock("nU");
			}
			
			if(CurTreasure >= 15){
				PanelManager.self.AchievementUnlock("nr");
			}
			
			if(CurTreasure >= 30){
				PanelManager.self.AchievementUnlock("nM");
			}
			
			if(CurTreasure >= 50){
				PanelManager.self.AchievementUnlock("ne");
			}
			
		}
		
	}
	
	public static int CurTreasure{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("current_treasure"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("current_treasure"),MD5Code.Encode("" + value));
		}
	}
	
}
