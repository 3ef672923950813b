/*
 * Turns keyboard keys and single-finger swipes into gestures for Player.self.SetGestureId. A swipe
 * is measured from where the touch began. Its direction comes from the dot product of its
 * normalized vector with up: 0.6 or more is up, -0.6 or less is down, and anything between is left
 * or right. Each direction also needs at least 10 pixels of travel along its axis.
 */
using UnityEngine;

public class Scoll : MonoBehaviour 
{

	private Vector2 touchStart  = Vector2.zero;
	private Vector2 upDirection = Vector2.up;
	private float angleValue = 0.6f;
	private float length = 10f;

	// Update is called once per frame
	void Update () 
	{
		#region test 
		if(Input.GetKeyDown(KeyCode.A))
		{
			Player.self.SetGestureId(Gesture.left);
		}
		else if(Input.GetKeyDown(KeyCode.W))
		{
			Player.self.SetGestureId(Gesture.up);
		}
		else if(Input.GetKeyDown(KeyCode.S))
		{
			Player.self.SetGestureId(Gesture.down);
		}
		else if(Input.GetKeyDown(KeyCode.D))
		{
			Player.self.SetGestureId(Gesture.right);
		}
		#endregion
		int fingerNumber = Input.touchCount;
		if(fingerNumber == 0)
		{
			// Lifting all fingers clears the start point, while two or more fingers leave it
			// unchanged.
			touchStart = Vector2.zero;
		}
		else if(fingerNumber == 1)
		{
			Touch t = Input.GetTouch(0);
			if(touchStart != Vector2.zero)
			{
				Vector2 touchPosition = t.position;
				// 0.6 sets the vertical cone at roughly 53 degrees either side of straight up or
				// down.
				float dotvalue = Vector2.Dot(upDirection,(touchPosition - touchStart).normalized);
				if(dotvalue >= angleValue)
				{
					if(touchPosition.y-touchStart.y >= length)
					{
						Player.self.SetGestureId(Gesture.up);
						return;
					}
				}
				else if(dotvalue <= -angleValue)
				{
					if(touchStart.y-touchPosition.y >= length)
					{
						Player.self.SetGestureId(Gesture.down);
						return;
					}
				}
				else if(dotvalue > -angleValue && dotvalue < angleValue)
				{
					if(touchStart.x-touchPosition.x >= length)
					{
						Player.self.SetGestureId(Gesture.left);
						return;
					}
					else if(touchPosition.x-touchStart.x >= length)
					{
						Player.self.SetGestureId(Gesture.right);
						return;
					}
				}
			}
			else
			{
				touchStart = t.position;
			}
		}
	}
}
