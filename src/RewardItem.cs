using UnityEngine;

[System.Serializable]
public class RewardItem {
	[SerializeField] public string id;
	[SerializeField] public int amount;
}
