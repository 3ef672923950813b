/*
 * Each time the object is enabled, it adds one unit of consumer item 20010 and plays a popup. The
 * popup tweens in over 1 s, holds, tweens out, and deactivates the dialog 4 s after the start.
 */
using UnityEngine;
using System.Collections;

public class DailyDialog : MonoBehaviour
{
    public GameObject dialog;
    public Color fromColor;
    public Color toColor;
    public Vector3 fromScale;
    public Vector3 toScale;

    void OnEnable()
    {
        // The grant runs on every enable, so each re-enable grants one more unit.
        ConsumerItem.AddAmountById("20010", 1);
        ShowDialog();
    }

    void ShowDialog()
    {
        TweenColor.Begin(dialog, 1.0f, fromColor, toColor);
        TweenScale.Begin(dialog, 1.0f, fromScale, toScale);
        StartCoroutine(HideDialog());
    }

    IEnumerator HideDialog()
    {
        yield return new WaitForSeconds(3.0f);
        TweenColor.Begin(dialog, 1.0f, toColor, fromColor);
        TweenScale.Begin(dialog, 1.0f, toScale, fromScale);
        yield return new WaitForSeconds(1.0f);
        // Deactivating the dialog returns it to the state before the popup.
        dialog.SetActive(false);
    }
}
