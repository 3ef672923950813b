/*
 * Init places a single pooled trap at a randomly chosen entry of positions and activates it.
 * Recycle hands it back to the pool and clears the field, so a second call returns nothing.
 */
using UnityEngine;

public class Trap13Util : MonoBehaviour{

	public Transform[] positions;//生成的位置
	
	GameObject trap;
	
	int len;
	
	void Awake(){
		len = positions.Length;
	}
	
	public void Init (string _tag) {
		int random = Random.Range(0,len);
		trap = ObjectPool.self.getObject( _tag );
		trap.transform.position = positions[random].position;
		trap.transform.rotation = positions[random].rotation;
		trap.SetActive(true);
	}
	
	public void Recycle (){
		if(trap != null)
		{
			ObjectPool.self.addObject( trap );
			trap = null;
		}
	}
}
