/*
 * Init takes one trap from the pool by tag and places it at a random entry of positions. Half the
 * time it marks the child Trap01Trigger high and lifts the trap 5 units. Recycle returns the trap
 * to the pool and clears the field, so a second call does nothing.
 */
using UnityEngine;

public class Trap01Util : MonoBehaviour
{

		public Transform[] positions; //生成的位置

		GameObject trap;

		int len;

		void Awake ()
		{
				len = positions.Length;
		}

		public void Init (string _tag)
		{
				int random = Random.Range (0, len);
				trap = ObjectPool.self.getObject (_tag);//根据需求获得池子
				trap.transform.position = positions [random].position;//transform坐标系，empty属性的
				trap.SetActive (true);
				if (Random.Range(0,100)<50)
				{
					Trap01Trigger trigger = trap.GetComponentInChildren<Trap01Trigger>();
					if (trigger != null)
					{
						trigger.SetHigh(true);
						trap.transform.position += Vector3.up*5;  //高的位置
					}
				}
				trap.transform.rotation = positions [random].rotation;//角度

		}

		public void Recycle ()
		{  //回池
				if (trap != null) {
						ObjectPool.self.addObject (trap);
						trap = null;
				}
		}
}
