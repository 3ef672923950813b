/*
 * Shows a treasure's icon and description, and always sets the amount label to 0.
 */
using UnityEngine;

public class TreasureItemContent : MonoBehaviour {
    public UISprite iconSprite;
    public UILabel amountLabel;
    public UILabel contentLabel;

    public void SetContent(TreasureItem item)
    {
        iconSprite.spriteName = item.imageName;
        contentLabel.text = item.description;
        amountLabel.text = "0";
    }
}
