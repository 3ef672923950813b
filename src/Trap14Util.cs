/*
 * Init gives each entry of positions an independent 50 in 100 chance of a pooled trap, so anywhere
 * from zero to all of them may be filled. Placed traps go into traps. Recycle drains that list
 * from the front, returning non-null entries to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trap14Util : MonoBehaviour{
	
	public Transform[] positions;//生成的位置
	
	List<GameObject> traps;
	
	int len;
	
	void Awake(){
		len = positions.Length;
		traps = new List<GameObject>();
	}
	
	public void Init (string _tag) {
		for(int i=0; i<len; i++)
		{
			if( Random.Range(0,100)< 50 )continue;
			GameObject temp = ObjectPool.self.getObject( _tag );
			temp.transform.rotation = positions[i].rotation;
			temp.transform.position = positions[i].position;
			temp.SetActive(true);
			
			traps.Add(temp);
		}
	}
	
	public void Recycle (){
		while(traps.Count>0)
		{
			if(traps[0]!= null)
			{
				ObjectPool.self.addObject( traps[0] );
			}
			traps.RemoveAt(0);
		}
	}
}
