/*
 * Upgrade definition whose level is kept in encoded PlayerPrefs under "<id>_level", with static
 * tables of per-index values. Setting Level to 1 or 5 increments a shared counter. That counter's
 * setter requests achievements from PanelManager.self when it reaches 1 and 4.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeItem {
	/// <summary>
	/// Has five entries, so valid indices are 0 to 4. The tables below have six entries, indices 0
	/// to 5.
	/// </summary>
	public static int[] levelCost = new int[]{500,750,1500,3000,5000};
	/// <summary>
	/// Index 0 holds 0 in every effect table. For example, index 3 gives magnetLastTime 6,
	/// invincibleLastTime 3, luckyIncrease 6 and vitalIncrease 3.
	/// </summary>
	public static int[] magnetLastTime = new int[]{0,1,3,6,10,15};
	public static int[] invincibleLastTime = new int[]{0,1,2,3,4,6};
	public static int[] luckyIncrease = new int[]{0,1,3,6,10,15};
	public static int[] vitalIncrease = new int[]{0,1,2,3,4,5};
	
	[SerializeField] public string id;
	[SerializeField] public string name;
	[SerializeField] public string description;
	
	public int Level{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(id + "_level"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode(id + "_level"),MD5Code.Encode("" + value));
			
			// The counters are incremented through their setters, so reaching these levels can
			// also unlock achievements.
			if(value == 5){
				CurLevel5 ++;
			}
			
			if(value == 1){
				CurLevel1 ++;
			}
		}
	}
	
	/// <summary>
	/// Static read of any id's level without an instance. Returns 0 when the level was never set.
	/// </summary>
	public static int GetLevelById(string _id){
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(_id + "_level"),MD5Code.Encode("0"))));
	}
	
	
	/// <summary>
	/// At present, the number of the 5 level upgrade of achievement equipment.
	/// </summary>
	/// <value>The current level5.</value>
	public static int CurLevel5{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("current_level5"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("current_level5"),MD5Code.Encode("" + value));
			
			// Both checks run on every set. For example, the fourth item to reach level 5 makes
			// the value 4 and requests both achievements.
			if(value >= 1){
				PanelManager.self.AchievementUnlock("9z");
			}
			if(value >= 4){
				PanelManager.self.AchievementUnlock("9u");
			}
			
		}
	}
	
	/// <summary>
	/// At present, the number of the 1 level upgrade of achievement equipment.
	/// </summary>
	/// <value>The current level1.</value>
	public static int CurLevel1{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("current_level1"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("current_level1"),MD5Code.Encode("" + value));
			
			if(value >= 1){
				PanelManager.self.AchievementUnlock("93");
			}
			if(value >= 4){
				PanelManager.self.AchievementUnlock("9i");
			}
		}
	}
	
}
