/*
 * Picks which per-language child label is visible. On enable it hides every assigned label and
 * then shows cnLabel, storing it in curLabel. RunningPanel.Reward reads curLabel.
 */
using UnityEngine;

public class LanguageLabel : MonoBehaviour
{
    public GameObject enLabel;
    public GameObject cnLabel;
    public GameObject krLabel;
    public GameObject jpLabel;
    public GameObject ruLabel;
    public GameObject spLabel;
    [HideInInspector]
    public GameObject curLabel;

    void OnEnable()
    {
        // The null checks allow any label to be left unassigned, but cnLabel is used without a
        // check below, so it must be set.
        if(enLabel)
            enLabel.SetActive(false);
        if(cnLabel)
            cnLabel.SetActive(false);
        if(krLabel)
            krLabel.SetActive(false);
        if(jpLabel)
            jpLabel.SetActive(false);
        if(ruLabel)
            ruLabel.SetActive(false);
        if(spLabel)
            spLabel.SetActive(false);

        cnLabel.SetActive(true);
        curLabel = cnLabel;
    }
}
