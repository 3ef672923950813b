/*
 * Init draws one pooled trap per entry in positions and copies that entry's position and rotation
 * onto it. Recycle returns each held trap to the pool and nulls its slot, so a repeated call
 * returns nothing.
 */
using UnityEngine;

public class Trap02Util : MonoBehaviour {

	public Transform[] positions; //生成的位置
	
	GameObject[]  traps;
	
	int len;
	
	void Awake(){
		
		len = positions.Length;
		
		traps = new GameObject[positions.Length];
		
	}
	
	public void Init (string _tag) {

		for(int i = 0; i<len; i++ )
		{
			traps[i] = ObjectPool.self.getObject(_tag);
			traps[i].transform.position = positions[i].position;//初始片段中的转角和位置
			traps[i].transform.rotation = positions[i].rotation;
			traps[i].SetActive(true);
		}
	}
	
	public void Recycle () {
		
		for(int i = 0; i<len; i++ )
		{
			if(traps[i] != null)
			{
				ObjectPool.self.addObject(traps[i]);
				traps[i] = null;
			}

		}
	}
}
