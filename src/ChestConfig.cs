/*
 * Defines serializable character, chest and consumable records whose progress is kept in
 * PlayerPrefs rather than in the serialized fields. Keys and values both pass through
 * MD5Code.Encode before storage. On read, values go through MD5Code.Decode and int.Parse, with an
 * encoded "0" as the default, so a missing key reads as 0. CharacterItem tracks unlock flags and a
 * running unlocked count that triggers achievement calls, ConsumerItem tracks owned amounts per
 * id, and ChestItem only carries an id, a probability and an amount.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterItem
{
	[SerializeField]
	public string id;
	[SerializeField]
	public string name;
	[SerializeField]
	public int price;

	public int Unlocked
	{
		get
		{
			// Reads the same key as GetUnlockedById, so 1 means unlocked and the default 0 means
			// locked.
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(id+"_unlocked"),MD5Code.Encode("0"))));
		}
	}

	public bool CanUnlock
	{
		get
		{
			// Equal counts as affordable, e.g. 300 crystals against a price of 300 returns true.
			int curmony = PersistValues.self.CryStal;
			if(curmony >= price)
			{
				return true;
			}
			return false;
		}
	}

	public static int GetUnlockedById(string _id)
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(_id+"_unlocked"),MD5Code.Encode("0"))));
	}

	public static void SetUnlockedById(string _id)
	{
		// Returning early on an already unlocked id keeps CurUnlockedCharacter from counting the
		// same character twice.
		if(GetUnlockedById(_id) == 1)
		{
			return;
		}
		PlayerPrefs.SetString(MD5Code.Encode(_id+"_unlocked"),MD5Code.Encode("1"));
		CurUnlockedCharacter ++;
		// Thresholds use >=, so each later unlock calls AchievementUnlock again for every
		// threshold already passed, e.g. the sixth unlock repeats the first two calls.
		if(CurUnlockedCharacter >= 1)
		{
			PanelManager.self.AchievementUnlock("92");
		}
		if(CurUnlockedCharacter >= 5)
		{
			PanelManager.self.AchievementUnlock("9k");
		}
		if(CurUnlockedCharacter >= 8)
		{
			PanelManager.self.AchievementUnlock("94");
		}
	}

	public static int CurUnlockedCharacter
	{
		get
		{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("current_unlocked_character"),MD5Code.Encode("0"))));
		}
		set 
		{
			// string.Empty + value turns the int into decimal text, matching the int.Parse in the
			// getter.
			PlayerPrefs.SetString(MD5Code.Encode("current_unlocked_character"),MD5Code.Encode(string.Empty + value));
		}
	}

}

[Serializable]
public class ChestItem
{
	[SerializeField]
	public string id;

	[SerializeField]
	public int probability;

	[SerializeField]
	public int amount;


}

[Serializable]
public class ConsumerItem
{
	[SerializeField]
	public string id;

	[SerializeField]
	public string name;

	[SerializeField]
	public string description;

	[SerializeField]
	public int price;

	[SerializeField]
	public int quantity = 1;

	public int Amount
	{
		get
		{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(id + "_amount"),MD5Code.Encode("0"))));
		}
		set 
		{
			PlayerPrefs.SetString(MD5Code.Encode(id + "_amount"),MD5Code.Encode(string.Empty + value));
		}
	}

	public static void AddAmountById(string _id,int _amount)
	{
		// Read-modify-write on the stored amount, e.g. a stored 2 plus an _amount of 3 stores 5.
		PlayerPrefs.SetString(MD5Code.Encode(_id + "_amount"),MD5Code.Encode(string.Empty + (_amount + GetAmountById(_id))));
	}

	public static int GetAmountById(string _id)
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(_id + "_amount"),MD5Code.Encode("0"))));
	}



}
