/*
 * Wraps static methods of one Java class behind a lazily created singleton. initPaymentSDK must
 * run before any other method, because it is the only place mJavaClass is assigned; it also hands
 * the current Android activity to the Java side's onCreate. Purchase calls pass a charge index,
 * and getResult reads back an int for that index. The remaining calls cover exiting, the
 * more-games link and the music setting.
 */
using UnityEngine;

public class PaymentResultCode {

    public const int PAYMENT_SUCCESS = 1;
    public const int PAYMENT_FAILED = 2;
    public const int PAYMENT_NORESULT = -1;
}

public class PaymentSDK
{
    AndroidJavaClass mJavaClass;
    bool isCreated;
    /// <summary>
    /// The private constructor means instances only come from getInstance.
    /// </summary>
    PaymentSDK()
    {

    }

    static PaymentSDK mInstance=null;

    public static PaymentSDK getInstance
    {
        get
        {
            if (mInstance == null)
                mInstance = new PaymentSDK();

            return mInstance;
        }
    }

    public void initPaymentSDK()
    {
        // The guard keeps the Java onCreate from running more than once per process.
        if (isCreated)
        {
            Debug.Log("already created");
            return;
        }
        isCreated = true;

        mJavaClass = new AndroidJavaClass("com.joymeng.PaymentSdkV2.PaymentJoy");

        // The using blocks dispose the local JNI references to the UnityPlayer class and the
        // activity once the call returns.
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("onCreate", obj_Activity);
            }
        }
    }
    public void doCharge(int chargeIndex)
    {
        mJavaClass.CallStatic("doCharge", chargeIndex);
    }

    /// <summary>
    /// Returns whatever int the Java getResult gives for this charge index.
    /// </summary>
    public int getResult(int chargeIndex)
    {
       
        return mJavaClass.CallStatic<int>("getResult", chargeIndex);
    }

    public void exitGame()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("exitGame", obj_Activity);
            }
        }
    }

    public bool haveMoreGame()
    {
        return mJavaClass.CallStatic<bool>("haveMoreGame");
    }

    public void startMoreGame()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("startMoreGame", obj_Activity);
            }
        }
    }
    /// <summary>
    /// The Java method called here is named isMusicon.
    /// </summary>
    public bool isMusic()
    {
        return mJavaClass.CallStatic<bool>("isMusicon");
    }
}
