/*
 * Init always asks the pool for trapTag rather than its _tag argument, and places that one trap at
 * a random entry of positions. Recycle returns the trap and clears the field, so a second call
 * does nothing.
 */
using UnityEngine;

public class Trap09Util : MonoBehaviour
{
		public string trapTag = "trap 09";
		public Transform[] positions; //生成的位置
		
		GameObject trap;
		
		int len;
		
		void Awake ()
		{
				len = positions.Length;
		}
		
		public void Init (string _tag)
		{
				int random = Random.Range (0, len);//随机，只需要一个位置
				trap = ObjectPool.self.getObject (trapTag);//根据需求得到池子
				trap.transform.position = positions [random].position;//初始片段中的转角和位置
				trap.transform.rotation = positions [random].rotation;
				trap.SetActive (true);
		}
		
		public void Recycle ()
		{
				if (trap != null) {
						ObjectPool.self.addObject (trap);
						trap = null;
				}
		}
}
