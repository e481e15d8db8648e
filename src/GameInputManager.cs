using UnityEngine;

namespace GameInput
{
    /// <summary>
    /// Aim axes: the on-screen stick while it is held and deflected; a stick at rest leaves the
    /// input axes in charge.
    /// </summary>
    public class GameInputManager
    {
        public static float GetAxis(string name)
        {
            VirtualJoystick joystick = VirtualJoystick.current;
            float axis = joystick.isHeld ? joystick.GetAxis(name) : 0f;
            return axis != 0f ? axis : Input.GetAxis(name);
        }
    }
}
