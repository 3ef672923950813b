/*
 * Grants one chest prize: it unlocks the character item with this id when unlock is set, and
 * otherwise adds amount units of the consumer item with this id.
 */
using UnityEngine;

public class ChestContent : MonoBehaviour {
	public bool unlock;
	public string id;
	public int amount;
	
	public void Reward() {
		if(unlock) {
			CharacterItem.SetUnlockedById(id);
		} else{
			ConsumerItem.AddAmountById(id, amount);
		}
	}
}
