// Stand-in for the EasyTouch touch joystick (EasyJoystick, MovingJoystick): the host drags and
// releases it; while held it raises the move events each frame and moves its target.
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public enum AxisInfluenced { X, Y, Z }

    public delegate void JoystickMoveHandler(MovingJoystick move);
    public static event JoystickMoveHandler On_JoystickMove;
    public static event JoystickMoveHandler On_JoystickMoveEnd;
    public static event JoystickMoveHandler On_JoystickTouchStart;

    public bool enable = true;
    public AxisInfluenced yAI = AxisInfluenced.Z;
    public Vector2 speed = new Vector2(0, 7.5f);
    /// <summary>What the stick moves, and the controller the joystick's gravity pulls down.</summary>
    public Transform target;
    public CharacterController controller;
    public float gravity = 5f;

    bool held;
    Vector2 axis;

    MovingJoystick Move() => new MovingJoystick { joystickName = name, joystickAxis = axis };

    /// <summary>For the host: a touch dragged to an axis value.</summary>
    public void Drag(float x, float y)
    {
        if (!enable) return;
        axis = new Vector2(x, y);
        if (!held) { held = true; On_JoystickTouchStart?.Invoke(Move()); }
    }

    /// <summary>For the host: the touch lifted.</summary>
    public void Release()
    {
        if (!held) return;
        held = false;
        axis = new Vector2(0, 0);
        On_JoystickMoveEnd?.Invoke(Move());
    }

    void Update()
    {
        if (held && enable)
        {
            On_JoystickMove?.Invoke(Move());
            var direction = yAI == AxisInfluenced.X ? Vector3.right : yAI == AxisInfluenced.Y ? Vector3.up : Vector3.forward;
            if (target != null) target.position += direction * speed.y * axis.y * Time.deltaTime;
        }
        if (controller != null && target != null)
            target.position += Vector3.down * System.Math.Min(gravity * Time.deltaTime, controller.GapBelow());
    }
}
