/*
 * Any trigger contact passes this level number to the follow camera.
 */
using UnityEngine;

public class LevelTrigger : MonoBehaviour
{
	public int level;

	private void OnTriggerEnter(){
		smoothfollow.self.SetCurAttribute(level);
	}
}
