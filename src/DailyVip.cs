/*
 * Keeps a once-per-day VIP flag in encoded PlayerPrefs. When Start sees a day of the year that
 * differs from the stored one, it saves the new day and sets FirstPlayToday to 1. Nothing here
 * sets the flag back to 0.
 */
using UnityEngine;

public class DailyVip : MonoBehaviour {
	
	public static DailyVip self;
	
	public int FirstPlayToday{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("vip_first_play_today"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("vip_first_play_today"),MD5Code.Encode("" + value));
		}
	}
	
	/// <summary>
	/// Starts at -1, so the first launch always counts as a new day.
	/// </summary>
	private int DailyDate{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("vip_daily_date"),MD5Code.Encode("-1"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("vip_daily_date"),MD5Code.Encode("" + value));
		}
	}
	
	void Awake(){
		self = this;
	}
	
	// Use this for initialization
	void Start () {
		
		if(System.DateTime.Now.DayOfYear != DailyDate){
			DailyDate = System.DateTime.Now.DayOfYear;
			
			FirstPlayToday = 1;
		}
		
	}
	

}
