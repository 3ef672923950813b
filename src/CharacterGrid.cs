/*
 * Shows one character object at a time. Enabling resets the index to 0, and UpdateCharacter then
 * activates only the entry at that index in characters and deactivates all others.
 */
using UnityEngine;

public class CharacterGrid : MonoBehaviour {
	
	public GameObject prefab;
	
	private int curCharacterIdx;
	
	public GameObject[] characters;
	
	UIGrid grid;
	
	public UILabel priceLabel;
	
	void OnEnable () {
		curCharacterIdx = 0;
		UpdateCharacter();
	}
	
	void UpdateCharacter(){
		for(int i=0;i< characters.Length;i++){
			
			if(curCharacterIdx == i){
				characters[i].SetActive(true);
			}
			else{
				characters[i].SetActive(false);
			}
		}
	}
	
	void Buy(){
	}
	
	void Update (){
	}
}
