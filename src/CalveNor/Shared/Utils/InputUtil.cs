/*
 * Gives touch input in one form on touch and mouse devices: the real touches when there are any,
 * otherwise one touch built from the left mouse button, or an empty array.
 */
using UnityEngine;

namespace CalveNor.Shared.Utils
{
	public class InputUtil
	{
		public static Touch[] touches
		{
			get
			{
				if (Input.touchCount == 0)
				{
					TouchPhase phase;

					// Down is checked before up, so a press and release in the same frame reports
					// Began.
					if (Input.GetMouseButtonDown(0))
					{
						phase = TouchPhase.Began;
					}
					else if (Input.GetMouseButtonUp(0))
					{
						phase = TouchPhase.Ended;
					}
					else if (Input.GetMouseButton(0))
					{
						// A held button reports Stationary even while the mouse moves, since
						// deltaPosition stays zero.
						phase = TouchPhase.Stationary;
					}
					else
					{
						return new Touch[0];
					}

					var touch = new Touch();

					touch.phase = phase;
					touch.position = Input.mousePosition;
					touch.deltaTime = 1F;
					touch.deltaPosition = Vector2.zero;
					touch.tapCount = 1;
					touch.fingerId = 0;
					touch.rawPosition = Input.mousePosition;
					touch.pressure = 1F;
					touch.altitudeAngle = 0F;
					touch.azimuthAngle = 0F;

					return new Touch[]{touch};
				}
	            
				return Input.touches;
			}
		}
	}
}
