/*
 * Runs a charge through PaymentSDK and reports the outcome to a callback supplied by the caller.
 * showPaymentTips stores the callback and charge index in shared fields. doCharge then starts the
 * SDK charge and polls checkResault until a final code arrives. Awake sets the static self
 * reference that other components use, so it must run before any of them call in. A cancel from
 * the prompt reports 999 through the same callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class PaymentUtils : MonoBehaviour
{
    public static PaymentUtils self;
    public CallBackFunc callbackFunc;
    private static Dictionary<string, int> chargeIdMap;
    public int curChargeindex = -1;

    private void Awake()
    {
        self = this;
    }

    /// <summary>
    /// Any id without a case returns an empty string.
    /// </summary>
    public string getTipsInfoByID(int id)
    {
        string t = string.Empty;
        switch (id)
        {
            case 3:
                t = "需要解锁皮特吗？";
                break;
            case 4:
                t = "需要解锁爱丽丝吗？";
                break;
            case 5:
                t = "点击即可原地满血复活！";
                break;
			case 6:
                t = "水晶不足，需要直接升级吗？";
                break;
			case 7:
                t = "需要开启双倍水晶吗？";
                break;
            case 1:
                t = "试玩结束，激活游戏即可继续。";
                break;
            case 2:
                t = "需要解锁汉克斯吗？";
                break;
            case -100:
                t = "发送短信中，请稍等......";
                break;
            case -101:
                t = "发送失败，是否重新发送？";
                break;
            case -102:
                t = "未购买正版前，不支持死亡复活及特殊道具的购买功能！";
                break;
        }
        return t;
    }

    /// <summary>
    /// Maps a string product id to a charge index, or -1 if unknown.
    /// </summary>
    public int idChangeToPayment(string _id)
    {
        Debug.Log(_id);
        int res = -1;
        switch (_id)
        {
            case "10001":
                res = 2;
                break;
            case "10004":
                res = 3;
                break;
            case "10008":
                res = 4;
                break;
        }
        return res;
    }

    public void showPaymentTips(int _chargeIndex, CallBackFunc _calbackFunc)
    {
        callbackFunc = _calbackFunc;
        curChargeindex = _chargeIndex;
        doCharge();
    }

    public void onCancel()
    {
        // 999 is the cancel code that callers such as UpgradeItemData.onBuyResult check for.
        callbackFunc(999);
    }

    public void doCharge()
    {
        PaymentSDK.getInstance.doCharge(curChargeindex);
        // The first poll comes after 0.2 seconds, then one every 0.5 seconds.
        InvokeRepeating("checkResault", 0.2f, 0.5f);
    }

    private void checkResault()
    {
        int result = PaymentSDK.getInstance.getResult(curChargeindex);
        // The callback fires on every poll, including -1 while the result is pending, so callers
        // must ignore -1.
        callbackFunc(result);
        if (result == 1)
        {
            Debug.Log("ChargePoint" + curChargeindex + " ChargeResult=SUCCESS");
            CancelInvoke();
        }
        else if (result == 2)
        {
            Debug.Log("ChargePoint" + curChargeindex + " ChargeResult=FAILED");
            CancelInvoke();
        }
        else if (result == -1)
        {
            Debug.Log("ChargePoint" + curChargeindex + " ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("ChargePoint" + curChargeindex + " ChargeResult=ORTHER_CODE");
            CancelInvoke();
        }
    }

    public delegate void CallBackFunc(int result);

}
