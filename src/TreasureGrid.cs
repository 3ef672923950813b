/*
 * Shows unlocked treasures in a fixed set of sprite slots each time the grid is enabled. An editor
 * menu command rebuilds the treasure list and the slot references.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureGrid : MonoBehaviour {
    public GameObject prefab;
    public List<TreasureItem> treasures;
    public List<UISprite> treasureImages;    

    private void OnEnable()
    {
        // Unlocked treasures fill the first slots in list order, and count is the next free slot.
        // With 3 unlocked and 30 slots, slots 0 to 2 get images and slots 3 to 29 the placeholder.
        int count = 0;
        for (int i = 0; i < treasures.Count; i++)
        {
            if (treasures[i].Unlocked == 1)
            {
                treasureImages[count].spriteName = treasures[i].imageName;
                treasureImages[count].MakePixelPerfect();
                count++;
            }
        }
        for (int i = count; i < treasureImages.Count; i++)
        {
            treasureImages[i].spriteName = "treasures_no";
            treasureImages[i].MakePixelPerfect();
        }
    }

    [ContextMenu("update data")]
    void UpdateData()
    {
        treasures = new List<TreasureItem>();
        // Builds ids 40001 to 40030 and image names treasures01 to treasures30.
        for (int i = 1; i <= 30; i++)
        {
            TreasureItem ti = new TreasureItem();
            ti.id = (40000 + i).ToString();
            ti.imageName = "treasures" + string.Format("{0:D2}", i);
            treasures.Add(ti);
        }
        for(int i = 0; i < treasureImages.Count; i++)
        {
            treasureImages[i] = transform.FindChild("item" + string.Format("{0:D2}",(i+1))).FindChild("treasure").GetComponent<UISprite>();
        }
    }
}
