// Stand-in for EasyTouch (a Unity plug-in of on-screen touch controls), not EasyTouch: the controls the scripts switch on and off.
using UnityEngine;

public class EasyButton : MonoBehaviour {
	public bool isActivated = true;
}

public class EasyJoystick : MonoBehaviour {
}
