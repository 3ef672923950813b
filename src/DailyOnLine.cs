/*
 * Keeps the daily-goal state in PlayerPrefs, passing both key and value through MD5Code.Encode and
 * reading them back with Decode and int.Parse. On the first Start of a new day of the year it
 * saves the day and sets the first-play flag. It also resets the completion count to zero and
 * draws three distinct treasure indices. DailyMissionPanel reads these values through the static
 * self assigned in Awake.
 */
using UnityEngine;

public class DailyOnLine : MonoBehaviour {
	
	public static DailyOnLine self;
	
	/// <summary>
	/// The getter's default is used only when the key is absent. A stored value that does not
	/// decode to an integer makes int.Parse throw.
	/// </summary>
	public int FirstPlayToday{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("first_play_today"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("first_play_today"),MD5Code.Encode("" + value));
		}
	}
	
	public int DailyMissionComplete{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("daily_mission_complete"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("daily_mission_complete"),MD5Code.Encode("" + value));
		}
	}
	
	public int DailyMissionIndex1{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("daily_mission_index1"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("daily_mission_index1"),MD5Code.Encode("" + value));
		}
	}
	
	public int DailyMissionIndex2{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("daily_mission_index2"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("daily_mission_index2"),MD5Code.Encode("" + value));
		}
	}
	
	public int DailyMissionIndex3{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("daily_mission_index3"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("daily_mission_index3"),MD5Code.Encode("" + value));
		}
	}
	
	
	/// <summary>
	/// Defaults to -1, which no DayOfYear value (1 to 366) can match, so the very first launch
	/// always starts a new day.
	/// </summary>
	private int DailyDate{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("daily_date"),MD5Code.Encode("-1"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("daily_date"),MD5Code.Encode("" + value));
		}
	}
	
	void Awake(){
		self = this;
	}
	
	// Use this for initialization
	void Start () {
		
		// Checked only in Start, so a day change while the game keeps running is picked up on the
		// next Start.
		if(System.DateTime.Now.DayOfYear != DailyDate){
			DailyDate = System.DateTime.Now.DayOfYear;
			
			FirstPlayToday = 1;
			
			DailyMissionComplete = 0;
			
			int miIndex1 = GetMissionIndex();
			int miIndex2= GetMissionIndex();
			// Redraws until the index differs from the earlier picks. With 29 possible values
			// these loops end quickly.
			while(miIndex2 == miIndex1){
				miIndex2= GetMissionIndex();
			}
			int miIndex3= GetMissionIndex();
			while(miIndex3 == miIndex1 || miIndex3 == miIndex2){
				miIndex3= GetMissionIndex();
			}
			
			DailyMissionIndex1 = miIndex1;
			DailyMissionIndex2 = miIndex2;
			DailyMissionIndex3 = miIndex3;
			
		}
		
	}
	
	int GetMissionIndex(){
		// The integer overload of Random.Range excludes its upper bound, so results run from 2 to
		// 30.
		return Random.Range(2,31);
	}
	

}
