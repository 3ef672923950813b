/*
 * The first entry activates stubController and starts raising this object to local (0, 0.3, 0).
 * Enabling resets both the position and the flag.
 */
using UnityEngine;

public class StubTrigger : MonoBehaviour
{

		Vector3 targetPos = new Vector3 (0, 0.3f, 0);
		Transform tr;
		public StubControl stubController;
		bool actived = false;
		float startTime;
	
		void Awake ()
		{
				tr = transform;
		}

		void OnEnable ()
		{
				tr.localPosition = Vector3.zero;
				actived = false;
		}

		void Update ()
		{
				if (!actived)
						return;
				startTime += Time.deltaTime * 5;
				// t grows by 5 per second, so the lerp reaches 1 and lands exactly on targetPos
				// after 0.2 s.
				tr.localPosition = Vector3.Lerp (tr.localPosition, targetPos, startTime);
		}

		void OnTriggerEnter ()
		{
				if (actived)
						return;
				actived = true;
				startTime = 0;
				stubController.Active ();
		}
}
