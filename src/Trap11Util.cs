/*
 * Init places one pooled trap per entry in positions, shifted sideways along each entry's right
 * axis by shiftLength. The direction of the shift alternates from one entry to the next. Recycle
 * returns each held trap and nulls its slot.
 */
using UnityEngine;

public class Trap11Util : MonoBehaviour {
		
		public Transform[] positions; //生成的位置
		
		GameObject[]  traps;
		
		int len;
		public float shiftLength;
		
		void Awake(){
				
				len = positions.Length;
				
				traps = new GameObject[positions.Length];
				
		}
		
		public void Init (string _tag) {
				// Random.Range(1,3) yields 1 or 2, giving -1 or +1. With shiftLength 2 and a first
				// pick of 1, the offsets run -2, +2, -2 and so on.
				float shift = ( Random.Range(1,3)*2 - 3)*shiftLength;
				for(int i = 0; i<len; i++ )
				{
						traps[i] = ObjectPool.self.getObject(_tag);

						traps[i].transform.position = positions[i].position + positions[i].right * shift;
						traps[i].transform.rotation = positions[i].rotation;
						traps[i].SetActive(true);
		
						shift = -shift;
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
