// Stand-in for EasyTouch's joystick (not EasyTouch): the data its joystick messages carry.
using UnityEngine;

public class MovingJoystick {
	public Vector2 joystickAxis;
	public Vector2 joystickValue;
}
