/*
 * One shop row for a consumer item. OnBuy normally charges item.price in crystals and adds
 * item.quantity to the stock. Item id 20008 instead goes through PaymentUtils and is credited only
 * when the callback reports 1. UpdateState refreshes the labels on enable and after each purchase.
 */
using UnityEngine;

public class ConsumerItemData : MonoBehaviour
{
    public ConsumerItem item;
    public GameObject buyButtonObj;
    public UILabel priceLabel;
    public UILabel amountLabel;
    
	AudioSource upgradeSound;
	void Awake()
	{
        upgradeSound = GameObject.Find("Music/UI_buy").GetComponent<AudioSource>();
	}
	
    void OnEnable()
    {
        UpdateState();
    }

    void OnBuy()
    {
        // This id never spends crystals; crediting waits for onBuyResult.
        if (item.id == "20008")
        {
            PaymentUtils.self.showPaymentTips(7, new PaymentUtils.CallBackFunc(onBuyResult));
        }
        else if (PersistValues.self.CryStal >= item.price)
        {
            PersistValues.self.CryStal -= item.price;
            item.Amount += item.quantity;
            UpdateState();
            upgradeSound.Play();
        }
        else
        {
            PanelManager.self.ShowMoneyWarnPanelWithoutBuy();
        }
    }

    void onBuyResult(int result)
    {
        // Any result other than 1 leaves the stock unchanged.
        if (result == 1)
        {
            item.Amount += item.quantity;
            UpdateState();
            upgradeSound.Play();
        }
    }

    void UpdateState()
    {
        if (item.id == "20008")
        {
            // Once any unit is owned, the buy button is hidden, and nothing in this class shows it
            // again. The price label shows one of two fixed status texts, and the amount label is
            // cleared.
            if (item.Amount > 0)
            {
                buyButtonObj.SetActive(false);
                priceLabel.text = "已购买";
            }
            else priceLabel.text = "未购买";
            amountLabel.text = "";
        }
        else
        {
            // Every other item shows its crystal price and its current stock.
            priceLabel.text = "" + item.price;
            amountLabel.text = "" + item.Amount;
        }
    }
}
