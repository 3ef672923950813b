/*
 * Low-funds warning: Close hides it, and GetCrystal hides it and opens the coin shop.
 */
using UnityEngine;

public class MoneyWarnPanel : MonoBehaviour
{
    void Close()
    {
        gameObject.SetActive(false);
    }

    void GetCrystal()
    {
        gameObject.SetActive(false);
        PanelManager.self.ShowBuyCoinPanel();
    }
}
