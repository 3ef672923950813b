/*
 * Shows a mission row's complete marker only when the mission's Completed value equals 1, checked
 * each time the row is enabled.
 */
using UnityEngine;

public class MissionItemData : MonoBehaviour
{
    public MissionItem mission;

    public UISprite completeSprite;

    void OnEnable()
    {
        if (mission.Completed == 1)
        {
            completeSprite.gameObject.SetActive(true);
        }
        else
        {
            completeSprite.gameObject.SetActive(false);
        }
    }
}
