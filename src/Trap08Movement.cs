/*
 * Moves both stones in step between their start and end points. moveTime = PingPong(2t, 1), so
 * each stone goes from start to end in 0.5 s and back in another 0.5 s.
 */
using UnityEngine;

public class Trap08Movement : MonoBehaviour {

		public Transform lStone;
		public Transform rStone;
		public Transform lStart;
		public Transform lEnd;
		public Transform rStart;
		public Transform rEnd;
		public float moveTime;
		void Update () {
			moveTime = Mathf.PingPong(Time.time*2, 1);
				lStone.position = Vector3.Lerp(lStart.position, lEnd.position, moveTime);
				rStone.position = Vector3.Lerp(rStart.position, rEnd.position, moveTime);
		}
}
