/*
 * A quit dialog: Show opens it, Escape or Cancel closes it, and Confirm quits the application.
 */
using UnityEngine;

public class GameExit : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

	void Update () {
        // Escape is checked only while this object is active, because Update does not run
        // otherwise.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Cancel();
        }
	}
	
	void Cancel()
	{
		gameObject.SetActive(false);
	}
	
	void Confirm()
	{
		Application.Quit();
	}
}
