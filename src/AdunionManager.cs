/*
 * On Android only, initializes the AdunionIns singleton in Awake, then shows a "gamestart"
 * full-screen ad and a banner ad in Start.
 */
using UnityEngine;

public class AdunionManager : MonoBehaviour
{
    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Unity calls Awake before Start, so initialization happens before this object's ad
            // calls.
            AdunionIns.Instance.InitAdunionInsCs();
        }
    }

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gamestart");
            AdunionIns.Instance.ShowBannerAdCs(6);
        }
    }
}
