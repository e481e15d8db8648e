// Stand-in for the spline asset's Spline component: the control points are this object's child
// transforms in order, joined by straight segments; t in 0..1 runs along them by arc length.
using UnityEngine;

public class Spline : MonoBehaviour
{
    public Vector3 GetPositionOnSpline(float t)
    {
        Vector3 a, b;
        float k = Locate(t, out a, out b);
        return Vector3.LerpUnclamped(a, b, k);
    }

    public Quaternion GetOrientationOnSpline(float t)
    {
        Vector3 a, b;
        Locate(t, out a, out b);
        return Quaternion.LookRotation(b - a);
    }

    // Finds the segment a-b that holds t (clamped) and returns how far along it t lies.
    float Locate(float t, out Vector3 a, out Vector3 b)
    {
        int n = transform.childCount;
        a = b = n > 0 ? transform.GetChild(0).position : transform.position;
        float left = 0;
        for (int i = 1; i < n; i++)
            left += Vector3.Distance(transform.GetChild(i - 1).position, transform.GetChild(i).position);
        left *= Mathf.Clamp01(t);
        for (int i = 1; i < n; i++)
        {
            a = transform.GetChild(i - 1).position;
            b = transform.GetChild(i).position;
            float length = Vector3.Distance(a, b);
            if (left <= length || i == n - 1) return length > 0 ? Mathf.Clamp01(left / length) : 0;
            left -= length;
        }
        return 0;
    }
}
