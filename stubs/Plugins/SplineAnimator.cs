// Stand-in for the spline asset's SplineAnimator component: the settings of an object that follows
// a Spline. Moving the object is left to subclasses (AcherySpineAnimator has its own Update).
using UnityEngine;

public class SplineAnimator : MonoBehaviour
{
    public Spline spline;
    public WrapMode wrapMode = WrapMode.Clamp;
    public float speed = 1f;
    public float offSet = 0f;
    public float passedTime = 0f;

    // Maps v into start..end: Loop/Default repeat, PingPong goes back and forth, the rest clamp.
    protected float WrapValue(float v, float start, float end, WrapMode wrapMode)
    {
        switch (wrapMode)
        {
            case WrapMode.Loop:
            case WrapMode.Default:
                return start + Mathf.Repeat(v - start, end - start);
            case WrapMode.PingPong:
                return start + Mathf.PingPong(v - start, end - start);
            default:
                return Mathf.Clamp(v, start, end);
        }
    }
}
