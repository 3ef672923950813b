/*
 * A singleton popup for an earned-crystal amount. ShowDialog fills the label, activates the dialog
 * and tweens its colour and scale in over 0.5 s. HideDialog holds it for 2 s, tweens it back out
 * and deactivates it a second later.
 */
using UnityEngine;
using System.Collections;

public class CrystalEarned : MonoBehaviour
{
    public static CrystalEarned self;
    public GameObject dialog;
    public UILabel amountLabel;
    public Color fromColor;
    public Color toColor;
    public Vector3 fromScale;
    public Vector3 toScale;

    void Awake()
    {
        // The last instance to run Awake is the one that callers reach through self.
        self = this;
    }

    public void ShowDialog(int amount)
    {
        amountLabel.text = "" + amount;
        dialog.SetActive(true);
        TweenColor.Begin(dialog, 0.5f, fromColor, toColor);
        TweenScale.Begin(dialog, 0.5f, fromScale, toScale);
        // The dialog stays up about 3 s in all: a 2 s hold plus 1 s for the reverse tween and
        // deactivation.
        StartCoroutine(HideDialog());
    }

    IEnumerator HideDialog()
    {
        yield return new WaitForSeconds(2.0f);
        TweenColor.Begin(dialog, 0.5f, toColor, fromColor);
        TweenScale.Begin(dialog, 0.5f, toScale, fromScale);
        yield return new WaitForSeconds(1.0f);
        dialog.SetActive(false);
    }
}
