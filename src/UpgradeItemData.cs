/*
 * Drives one upgrade row. Buying spends crystal when enough is stored and otherwise opens a
 * payment through PaymentUtils. Each successful purchase raises the level and redraws the price,
 * button and slider.
 */
using UnityEngine;

public class UpgradeItemData : MonoBehaviour {
    
    public UpgradeItem item;
    public GameObject buyButtonObj;
    public UISlider levelSlider;
    public UILabel priceLabel;

    /// <summary>
    /// Slider position for each level from 0 to 5, so level 2 shows 0.4.
    /// </summary>
    public static float[] sliderValue = { 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f };

    private AudioSource upgradeSound;

    private void Awake()
    {
        upgradeSound = GameObject.Find("Music/UI_buy").GetComponent<AudioSource>();
    }

    void OnEnable () 
    {
        UpdateState();
    }

    void OnBuy()
    {
        if (PersistValues.self.CryStal >= UpgradeItem.levelCost[item.Level])
        {
            PersistValues.self.CryStal -= UpgradeItem.levelCost[item.Level];
            item.Level++;
            upgradeSound.Play();
            UpdateState();
        }
        else
        {
            PaymentUtils.self.showPaymentTips(6, onBuyResult);
        }
    }

    private void onBuyResult(int result)
    {
        // 999 means cancelled and -1 means still pending, and both leave the level unchanged.
        if (result == 999)
        {
        }
        else if (result == 1)
        {
            // A paid upgrade raises the level without spending crystal.
            item.Level++;
            upgradeSound.Play();
            UpdateState();
        }
        else if (result == -1)
        {
        }
    }

    private void UpdateState()
    {
        // Level 5 is the top, so the buy button and price are hidden.
        if (item.Level == 5)
        {
            buyButtonObj.SetActive(false);
            priceLabel.gameObject.SetActive(false);
        }
        else
        {
            priceLabel.text = "" + UpgradeItem.levelCost[item.Level];
        }
        levelSlider.sliderValue = sliderValue[item.Level];

    }

}
