// Stand-in for the touch-joystick package: the stick's axis, which the host sets.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public Vector2 JoystickAxis;
}
