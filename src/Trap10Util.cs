/*
 * Init places one pooled trap at a random entry of positions, copying that entry's rotation and
 * applying localScale before activating it. Recycle returns the trap and clears the field.
 */
using UnityEngine;

public class Trap10Util : MonoBehaviour {

	public Transform[] positions;//生成的位置
		public Vector3 localScale = Vector3.one;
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
				trap.transform.localScale = localScale;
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
