/*
 * Copies the persisted crystal total into a label every 0.1 s rather than every frame.
 */
using UnityEngine;

public class CrystalUpdate : MonoBehaviour
{
    public UILabel crystalLabel;
    /// <summary>
    /// Starting at 0 makes the first Update refresh the label immediately.
    /// </summary>
    float updateTime = 0.0f;

    void Update()
    {
        updateTime -= Time.deltaTime;
        if (updateTime < 0)
        {
            UpdateCrystal(PersistValues.self.CryStal);
            updateTime = 0.1f;
        }
    }
    void UpdateCrystal(int _val)
    {
        crystalLabel.text = "" + _val;
    }

}
