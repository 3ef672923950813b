/*
 * Any trigger contact passes this level number to the follow camera.
 */
using UnityEngine;

public class LevelTrigger : MonoBehaviour
{
	public int level;
    public LevelTrigger()
    {
    }

	private void OnTriggerEnter(){
		smoothfollow.self.SetCurAttribute(level);
	}
}
