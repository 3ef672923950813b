/*
 * Pre-run options screen. On enable it resets the player's attributes and shows how many of three
 * consumer items the player holds. Each item's checkbox is enabled only when its count is above
 * zero, and all three start unchecked. The checkbox callbacks write the choices into
 * Player.self.attribute, and PanelManager.ClickPlay later reads them to spend the items. The
 * skip-animation box writes straight to the persisted settings.
 */
using UnityEngine;

public class ChoosePanel : MonoBehaviour {
    public UILabel reviveLabel;
    public UILabel colorCrystalLabel;
    public UILabel doubleCrystalLabel;
    public Collider reviveCollider;
    public Collider colorCrystalCollider;
    public Collider doubleCrystalCollider;
    public UICheckbox skipAnimationCheckBox;

    void OnEnable()
    {
        // The reset comes first, so choices from the previous run do not carry into this one.
        Player.self.attribute.ResetAttribute();
        reviveLabel.text = "" + ConsumerItem.GetAmountById("20006");
        colorCrystalLabel.text = "" + ConsumerItem.GetAmountById("20007");
        doubleCrystalLabel.text = "" + ConsumerItem.GetAmountById("20008");
        reviveCollider.enabled = ConsumerItem.GetAmountById("20006") > 0;
        colorCrystalCollider.enabled = ConsumerItem.GetAmountById("20007") > 0;
        doubleCrystalCollider.enabled = ConsumerItem.GetAmountById("20008") > 0;
        // Unchecking the boxes keeps them in line with the attributes just reset.
        reviveCollider.GetComponent<UICheckbox>().isChecked = false;
        colorCrystalCollider.GetComponent<UICheckbox>().isChecked = false;
        doubleCrystalCollider.GetComponent<UICheckbox>().isChecked = false;
        skipAnimationCheckBox.isChecked = PersistValues.self.SkipAnimation == 1;
    }

    void OnSelectRevive(bool _checked)
    {
        // Revivable is stored as 1 or 0, and ClickPlay checks it for 1.
        Player.self.attribute.Revivable = _checked ? 1 : 0;
    }

    void OnSelectColorCrystal(bool _checked)
    {
        Player.self.attribute.ColorCrystal = _checked;
    }

    void OnSelectDoubleCrystal(bool _checked)
    {
        // Multiplier is 2 when checked and 1 otherwise, and ClickPlay tests it for 2.
        Player.self.attribute.Multiplier = _checked ? 2 : 1;
    }

    void OnSkipAnimationChecked(bool _checked)
    {
        PersistValues.self.SkipAnimation = _checked ? 1 : 0;
    }
}
