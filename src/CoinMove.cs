/*
 * Once the coin touches a trigger while the player's magnet timer is positive, it keeps pulling
 * its parent toward the player. OnEnable rearms it for reuse.
 */
using UnityEngine;

public class CoinMove : MonoBehaviour {

	bool actived;
	float startTime;
	Transform tr;
	void Awake(){
		tr = transform;
	}
	
	void OnEnable () {
		actived = false;
	}
	
	void Update () {
		
		if(!actived) return;
		
		// The Lerp t grows by 5 per second, so after 0.2 s it reaches 1 and the coin lands on the
		// player.
		startTime += Time.deltaTime*5;
		
		
		
		tr.parent.position = Vector3.Lerp(tr.parent.position, Player.self.transform.position, startTime);
		
		
	}
	void OnTriggerEnter(){
		
		if(Player.self.magnetLastTime > 0){
			actived = true;
			startTime = 0;
		}
	}
}
