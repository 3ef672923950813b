using UnityEngine;

public class RenderUtil : MonoBehaviour {
    public GameObject[] fxObjs;


    /// <summary>
    /// Turns on every object in fxObjs when anything enters the trigger.
    /// </summary>
    void OnTriggerEnter()
    {
        for (int i = 0; i < fxObjs.Length; i++)
            fxObjs[i].SetActive(true);
    }

}
