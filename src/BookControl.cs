using UnityEngine;

public class BookControl : MonoBehaviour {

    /// <summary>
    /// Turns its own GameObject back on whenever this component is disabled.
    /// </summary>
    void OnDisable()
    {
        gameObject.SetActive(true);
    }
}
