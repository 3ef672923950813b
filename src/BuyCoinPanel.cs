/*
 * Four button handlers each record an index from 0 to 3 in buyIdx and then share Buy, which plays
 * the crystal purchase sound, calls BuyItem and shows the loading panel. Enabling the panel
 * repositions its table.
 */
using UnityEngine;

public class BuyCoinPanel : MonoBehaviour {
	
	public GameObject loadingPanel;

	public UITable table;

	int buyIdx;

	int curTapPoints;
	
	int[] buyResults = { 3000, 20000, 50000, 150000 };
	
	AudioSource buyCrystalSound;
	
	void Awake(){
		buyCrystalSound = GameObject.Find ("Music/UI_buy_crystal").GetComponent<AudioSource> ();
	}

	void Buy1(){
		buyIdx = 0;

		Buy ();
	}
	
	void Buy2(){
		buyIdx = 1;

		Buy ();
	}
	
	void Buy3(){
		buyIdx = 2;

		Buy ();
	}
	void Buy4(){
		buyIdx = 3;

		Buy ();
	}
	
	void Buy(){	
		buyCrystalSound.Play();		
		BuyItem ();
		
		loadingPanel.SetActive (true);
	}
	
	void OnEnable(){
		table.Reposition ();
	}
	
	void BuyItem () {
		
	}
}
