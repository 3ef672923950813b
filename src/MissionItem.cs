/*
 * Serializable mission definition whose progress and completion flag live in encoded PlayerPrefs
 * under keys built from its id. Setting CurProgress to exactly the target progress calls
 * MissionComplete. MissionComplete adds each reward's amount to that reward's stored "<id>_amount"
 * counter.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MissionItem {
	[SerializeField] public string id;
	[SerializeField] public string name;
	[SerializeField] public string description;
	
	[SerializeField] public int number;
	[SerializeField] public int progress;
	
	[SerializeField] public int order;
	[SerializeField] public int score;
	
	[SerializeField] public List<RewardItem> rewards = null;
	
	
	public RewardItem this[int index]{
		get{
			return rewards[index];
		}
	}

	
	public int CurProgress{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(id + "_cur_progress"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode(id + "_cur_progress"),MD5Code.Encode("" + value));
			// Rewards are granted only when the new value equals progress. Completed is not
			// changed by this path.
			if(value == progress){
				MissionComplete();
			}
		}
	}
	
	public int Completed{
		get{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(id + "_completed"),MD5Code.Encode("0"))));
		}
		set{
			PlayerPrefs.SetString(MD5Code.Encode(id + "_completed"),MD5Code.Encode("" + value));
		}
	}
	
	public void AddReward(RewardItem ri){
		if(rewards == null){
			rewards = new List<RewardItem>();
		}
		rewards.Add( ri );
	}
	
	public void MissionComplete(){
		int length = rewards.Count;
		RewardItem ri;
		int amount;
		for(int i = 0; i < length; i++){
			ri = this[i];
			// Adds to the running total: with 120 stored and ri.amount 50, it saves 170. The
			// rewards list must be non-null, or reading Count throws.
			amount = int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(ri.id + "_amount"),MD5Code.Encode("0"))));
			PlayerPrefs.SetString(MD5Code.Encode(ri.id + "_amount"),MD5Code.Encode("" + (ri.amount+amount)));
		}
	}
	
	/// <summary>
	/// Static, so a mission can be marked done by id without an instance. The write is skipped when
	/// the flag is already 1.
	/// </summary>
	public static void SetCompleteById(string _id){
		int completed = int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(_id + "_completed"),MD5Code.Encode("0"))));
		if(completed != 1){
			PlayerPrefs.SetString(MD5Code.Encode(_id + "_completed"), MD5Code.Encode("1"));
		}
	}
	
}
