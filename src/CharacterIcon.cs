/*
 * On enable, shows the plain or grey sprite and turns the collider on or off by unlock state.
 * Clicking moves the marker here and saves this index.
 */
using UnityEngine;

public class CharacterIcon : MonoBehaviour {
	
	public int index;
	public string id;
	public Transform chooseIcon;
	
	public string spriteName;
	
	void OnEnable() {
		if(CharacterItem.GetUnlockedById(id) == 1){
			GetComponent<UISprite>().spriteName = spriteName;
			collider.enabled = true;
		}
		else{
			// A locked icon gets "grey" appended to its sprite name and loses its collider, so it
			// takes no clicks.
			GetComponent<UISprite>().spriteName = spriteName + "grey";
			collider.enabled = false;
		}
		
		// Selecting the stored index here puts chooseIcon on the current pick when the icons open.
		if(index == PersistValues.self.CharacterIndex) OnClick();
	}
	
	void OnClick(){
		
		chooseIcon.position = transform.position;
		
		PersistValues.self.CharacterIndex = index;
	}
}
