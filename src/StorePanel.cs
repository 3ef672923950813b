/*
 * Keeps the store's buy view hidden when the panel first loads.
 */
using UnityEngine;

public class StorePanel : MonoBehaviour
{
    public GameObject buyObj;

    private void Awake()
    {
        buyObj.SetActive(false);
    }
}
