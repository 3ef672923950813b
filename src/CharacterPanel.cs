/*
 * Pages through character objects one at a time. Left and Right clamp curIdx to the list and
 * toggle the arrow buttons. ChangeCharacter shows the selected object and either the unlocked
 * marker or the buy button with name and price. A payment result of 1 unlocks the current id and
 * refreshes the view.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterPanel : MonoBehaviour {
	
	public List<GameObject> characters;
	
	public List<CharacterItem> characterDatas;
	
	public GameObject preObj;
	
	public GameObject nextObj;
	
	private int curIdx;
	
	public UILabel priceLabel;
	
	public UILabel nameLabel;
	
	public GameObject buyObj;
	
	public GameObject unlockedObj;
	
	void OnEnable(){
		// Left decrements 0 to -1 and the clamp brings it back to 0, so enabling hides the
		// previous arrow and shows the first character.
		curIdx = 0;
		Left();
	}
	
	void Left(){
		curIdx = Mathf.Clamp(--curIdx, 0, characters.Count - 1);
		if(curIdx == 0){
			preObj.SetActive(false);
		}
		nextObj.SetActive(true);
		ChangeCharacter();
	}
	
	void Right(){
		curIdx = Mathf.Clamp(++curIdx, 0, characters.Count - 1);
		if(curIdx == characters.Count - 1){
			nextObj.SetActive(false);
		}
		preObj.SetActive(true);
		ChangeCharacter();
	}
	
	void ChangeCharacter(){
		for(int i=0; i<characters.Count; i++){
			if(i != curIdx){
				characters[i].SetActive(false);
			}
			else{
				characters[i].SetActive(true);
			}
		}
		
		// characterDatas is read with the same index, so its entries must line up with characters.
		if(characterDatas[curIdx].Unlocked == 1){
			buyObj.SetActive(false);
			unlockedObj.SetActive(true);
		}
		else{
			buyObj.SetActive(true);
			unlockedObj.SetActive(false);
			nameLabel.text = "" +  characterDatas[curIdx].name;
			priceLabel.text = "" + characterDatas[curIdx].price;
		}
	}
	
	void OnBuy(){
		PaymentUtils.self.showPaymentTips(PaymentUtils.self.idChangeToPayment( characterDatas[curIdx].id ), onBuyResult );
	}
	
	void onBuyResult(int result){
		if (result == 999) {
		} else if(result == 1){
			CharacterItem.SetUnlockedById(characterDatas[curIdx].id);
			ChangeCharacter();
		}
		else if(result == -1){
			
		}
	}
}
