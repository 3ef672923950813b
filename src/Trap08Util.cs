/*
 * Init places one pooled trap at a random entry of positions. With a 50 in 100 chance it marks the
 * child Trap08Trigger high and raises the trap 5 units; the rotation is set after, so the raise
 * stays straight up. Recycle returns the trap and clears the field.
 */
using UnityEngine;

public class Trap08Util : MonoBehaviour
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
				trap = ObjectPool.self.getObject (_tag);
				trap.transform.position = positions [random].position;
				trap.SetActive (true);
				if(Random.Range(0,100)<50)
				{
						Trap08Trigger trigger = trap.GetComponentInChildren<Trap08Trigger>();
						if(trigger != null)
						{
								trigger.SetHigh(true);
								trap.transform.position += Vector3.up*5;
						}
				}
				trap.transform.rotation = positions [random].rotation;
				
		}
		
		public void Recycle ()
		{
				if (trap != null) {
						ObjectPool.self.addObject (trap);
						trap = null;
				}
		}
}
