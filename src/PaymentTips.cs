/*
 * Payment prompt dialog that passes the player's choice to the PaymentUtils singleton. Confirming
 * starts a charge and hides both buttons, and declining hides the dialog and reports a cancel.
 */
using UnityEngine;

public class PaymentTips : MonoBehaviour
{
    public UILabel tipsLabel;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject versionTips;

    public void showVersionTips()
    {
        versionTips.SetActive(true);
    }

    public void hideVersionTips()
    {
        versionTips.SetActive(false);
    }

    private void surePayment()
    {
        PaymentUtils.self.doCharge();
        yesButton.SetActive(false);
        noButton.SetActive(false);
    }

    private void notPayment()
    {
        this.gameObject.SetActive(false);
        PaymentUtils.self.onCancel();
    }

    public void setTipsInfo(string tips)
    {
        // Both buttons are shown again here because a confirm leaves them hidden.
        yesButton.SetActive(true);
        noButton.SetActive(true);
        tipsLabel.text = tips;
    }
}
