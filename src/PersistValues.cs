/*
 * Central store for player records and settings. Each property reads and writes one PlayerPrefs
 * entry whose key and value both pass through MD5Code, with a built-in fallback when the key is
 * absent. The crystal and volume setters notify listeners through static events after saving, and
 * the effect volume is also applied to NGUITools. Other scripts reach the store through the static
 * self set in Awake. Awake also marks two treasure ids as unlocked on every launch.
 */
using UnityEngine;
using System.Collections.Generic;

public class PersistValues : MonoBehaviour {
	
	public static PersistValues self;

	public delegate void VolumnHandler(float vol);

	public delegate void CrystalHandler(int _val);

	/// <summary>
	/// These static events live beyond any instance, so subscribers stay referenced until they
	/// unsubscribe. Each event fires only from its matching setter, after the value is saved.
	/// </summary>
	public static event VolumnHandler musicEvent;
	public static event VolumnHandler effectEvent;
	public static event CrystalHandler crystalEvent;
	
	public string missionItemString;
	public string treasureItemString;
	
	public List<MissionItem> missionItems;
	
	public List<TreasureItem> treasureItems;

	/*********achievement*********/	
	public int CryStal{
		// Uses the same "<id>_amount" key form that MissionItem.MissionComplete increments. A
		// reward with id 00000 therefore adds here directly, without raising crystalEvent.
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("00000_amount"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("00000_amount"),MD5Code.Encode("" + value));
			
			if(crystalEvent != null){
				crystalEvent(value);
			}
		}
	}
	/*********achievement*********/
	
	
	/*********common*********/
	public int TreasureProbability{
		get{
			// Falls back to 30 when nothing is stored. No range is enforced on read or write.
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("treasure_probability"),MD5Code.Encode("30"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("treasure_probability"),MD5Code.Encode("" + value));
		}
	}
	
	public int MaxScore{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("max_score"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("max_score"),MD5Code.Encode("" + value));
		}
	}
	
	public int MaxCoin{
		get{
			// The stored key name differs from the property name. Changing the key would leave
			// existing saved values unread.
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("max_crystal"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("max_crystal"),MD5Code.Encode("" + value));
		}
	}
	
	public int MaxDistance{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("max_distance"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("max_distance"),MD5Code.Encode("" + value));
		}
	}
	
	public int PlayTime{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("total_play_time"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("total_play_time"),MD5Code.Encode("" + value));
		}
	}
	
	public int TotalCoin{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("total_coin"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("total_coin"),MD5Code.Encode("" + value));
		}
	}
	
	public int TotalDistance{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("total_distance"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("total_distance"),MD5Code.Encode("" + value));
		}
	}
	
	public float MusicVolumn{
		get{
			// Defaults to 1 when unset. The value is saved as text and parsed back with
			// float.Parse.
			return float.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("music_volumn"),MD5Code.Encode("1"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("music_volumn"),MD5Code.Encode("" + value));
			
			if(musicEvent != null){
				musicEvent (value);
			}
		}
	}
	
	public float EffectVolumn{
		get{
			return float.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("effect_volumn"),MD5Code.Encode("1"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("effect_volumn"),MD5Code.Encode("" + value));
			
			// Changes NGUI's global sound volume at once, before any effectEvent listener runs.
			NGUITools.soundVolume = value;
			
			if(effectEvent != null){
				effectEvent (value);
			}
		}
	}
	
	
	
	/// <summary>
	/// Stored as integer 0/1 flags, like the other switches in this class.
	/// </summary>
	public int IsVip{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("is_vip"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("is_vip"),MD5Code.Encode("" + value));
		}
	}
	
	public int IsVvip{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("is_vvip"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("is_vvip"),MD5Code.Encode("" + value));
		}
	}
	
	public int CharacterIndex{
		get{
			// Falls back to character index 9 when none is saved.
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("current_character_index"),MD5Code.Encode("9"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("current_character_index"),MD5Code.Encode("" + value));
		}
	}
	
	public int SkipAnimation{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("skip_animation"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("skip_animation"),MD5Code.Encode("" + value));
		}
	}
	
	public string HomePageURL{
		get{
			// Returns the decoded text without parsing, falling back to a built-in default string.
			return MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("home_page_url"),MD5Code.Encode("http://www.studio.example")));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("home_page_url"),MD5Code.Encode("" + value));
		}
	}
	
	public int CurLanguage{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("current_language"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode("current_language"),MD5Code.Encode("" + value));
		}
	}
	
	/*********common*********/




	
	void Awake(){
		// self is assigned in Awake, so other scripts can rely on it from their Start onward.
		self = this;
		
		// Written directly rather than through TreasureItem.SetUnlockById, so these two unlocks
		// never raise CurTreasure or its achievements. They are reapplied on every launch.
		PlayerPrefs.SetString(MD5Code.Encode("10009_unlocked"), MD5Code.Encode ("1"));
		PlayerPrefs.SetString(MD5Code.Encode("10010_unlocked"), MD5Code.Encode ("1"));
	}
	
}
