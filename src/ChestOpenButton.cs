/*
 * Drives the chest-open button. While the player holds at least one key of costKeyId, it shows the
 * key object and the key count; otherwise it shows the crystal price. The display refreshes when
 * the button is enabled and then every 0.1 s. On click it pays with one key if it can, and with
 * crystals only when no key is left. It then asks the ChestPanel to open.
 */
using UnityEngine;

public class ChestOpenButton : MonoBehaviour {
	public string costKeyId;
	public int costCrystalAmount;
	public UILabel keyAmountLabel;
	public GameObject keyObj;
	public GameObject crystalObj;
	public ChestPanel chest;
	
	/// <summary>
	/// The countdown starts at 0, so the first Update refreshes the display at once.
	/// </summary>
	private float updateTime;
	private void Update() {
		updateTime -= Time.deltaTime;
		if(updateTime < 0f) {
			updateTime = 0.1f;
			UpdateButton();
		}
	}
	
	private void OnEnable() {
		UpdateButton();	
	}
	
	private void UpdateButton() {
		if(ConsumerItem.GetAmountById(costKeyId) > 0) {
			keyObj.SetActive(true);
			crystalObj.SetActive(false);
			keyAmountLabel.text = "" + ConsumerItem.GetAmountById(costKeyId);
		} else {
			keyObj.SetActive(false);
			crystalObj.SetActive(true);
		}
	}
	
	private void OnClick() {
		if(ConsumerItem.GetAmountById(costKeyId) > 0) {
			ConsumerItem.AddAmountById(costKeyId, -1);
		} else if(PersistValues.self.CryStal >= costCrystalAmount) {
			PersistValues.self.CryStal -= costCrystalAmount;
		} else {
			PanelManager.self.ShowMoneyWarnPanelWithoutBuy();
			return;
		}
		
		chest.OpenChest();
	}
}
