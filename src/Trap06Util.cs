/*
 * Init picks one random index from positions, takes a single pooled trap by tag and places and
 * turns it there. Recycle returns it and clears the field, so a repeat call does nothing.
 */
using UnityEngine;

public class Trap06Util : MonoBehaviour
{
		public Transform[] positions;//生成的位置

		GameObject trap;

		int len;

		void Awake ()
		{
				len = positions.Length;
		}

		public void Init (string _tag)
		{
				int random = Random.Range (0, len);//随机，只需要一个位置
				trap = ObjectPool.self.getObject (_tag);//根据需求得到池子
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
