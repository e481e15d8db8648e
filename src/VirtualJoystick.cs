using UnityEngine;

/// <summary>
/// The on-screen aim stick. A press that starts within the round is held until release; the knob
/// follows the pointer inside the round, and the axes are its offset over the round (-1..1).
/// </summary>
public class VirtualJoystick : MonoBehaviour
{
    public static VirtualJoystick current;
    public RectTransform knob;
    public float round = 100f;
    public bool isHeld;
    float joyRound = 1f;

    void OnEnable()
    {
        current = this;
    }

    void OnDisable()
    {
        isHeld = false;
        current = null;
    }

    void Update()
    {
        Vector3 offset = Input.mousePosition - transform.position;
        float radius = round * joyRound;
        if (Input.GetMouseButtonDown(0) && offset.magnitude <= radius)
        {
            isHeld = true;
        }
        else if (!Input.GetMouseButton(0))
        {
            isHeld = false;
        }
        if (!isHeld)
        {
            offset = Vector3.zero;
        }
        else if (offset.magnitude > radius)
        {
            offset = offset.normalized * radius;
        }
        knob.position = transform.position + offset;
    }

    public float GetAxis(string name)
    {
        Vector3 offset = (knob.position - transform.position) / (round * joyRound);
        return name == "MoveX" ? offset.x : offset.y;
    }

    /// <summary>
    /// Scales the stick's active radius, so a smaller round reaches full deflection sooner.
    /// </summary>
    public void SetJoyRound(float scale)
    {
        joyRound = scale;
    }
}
