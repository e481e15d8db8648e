using System.Collections;
using UnityEngine;

// Whose arrow it is; points along its flight, may spin (perfect shot), shakes when it sticks.
public class ArrowObj : MonoBehaviour
{
    public int shooterIdx = 0;
    public Vector3 shootEulerAngle;             // recorded at release

    private bool isRotating = false;
    private float spinAngle = 0;
    private const float spinSpeed = 1080f;      // degrees per second

    public void SetShooter(int idx)
    {
        shooterIdx = idx;
    }

    public void RecordEulerAngle(Vector3 eulerAngle)
    {
        shootEulerAngle = eulerAngle;
    }

    public void StartRotaion()
    {
        isRotating = true;
    }

    public void StopRotaion()
    {
        isRotating = false;
    }

    void Update()
    {
        Vector3 velocity = GetComponent<Rigidbody>().velocity;
        if (velocity.sqrMagnitude <= 0)
        {
            return;
        }
        if (isRotating)
        {
            spinAngle += spinSpeed * Time.deltaTime;
        }
        transform.rotation = Quaternion.LookRotation(velocity) * Quaternion.Euler(0, 0, spinAngle);
    }

    // A stuck arrow no longer stops the arrows that follow it.
    public void BeginShake()
    {
        GetComponent<Collider>().enabled = false;
        StartCoroutine(Shake());
    }

    // The stuck arrow quivers for half a second, fading out.
    IEnumerator Shake()
    {
        Quaternion restRotation = transform.rotation;
        float shakeTime = 0.5f;
        for (float t = 0; t < shakeTime; t += Time.deltaTime)
        {
            float angle = 3f * (1 - t / shakeTime) * Mathf.Sin(t * 60f);
            transform.rotation = restRotation * Quaternion.Euler(angle, angle * 0.5f, 0);
            yield return null;
        }
        transform.rotation = restRotation;
    }
}
