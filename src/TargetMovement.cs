/*
 * Moves the target's parent around its starting local position once Init has run, along a sine
 * wave on x or y or around a circle. A pause keeps the phase, so movement resumes where it
 * stopped.
 */
using UnityEngine;

// Moves its parent (the target) around where it started: side to side, up and down, or
// on a circle, one cycle per moveCycle seconds.
public class TargetMovement : MonoBehaviour
{
    private TargetType moveType = TargetType.none;
    private float moveRange = 0;
    private float moveCycle = 0;
    private bool isPause = false;
    private float moveTime = 0;
    private Transform target;
    private Vector3 startPos;

    public void Init(TargetType type, float range, float cycle)
    {
        moveType = type;
        moveRange = range;
        moveCycle = cycle;
        target = transform.parent;
        // Each frame's offset is added to this start, so positions never drift.
        startPos = target.localPosition;
    }

    public bool IsMoveTarget()
    {
        bool isMoveType = moveType == TargetType.horizontal || moveType == TargetType.vertical || moveType == TargetType.circle;
        // A zero range or cycle leaves the target still, and Update then never divides by a zero
        // cycle.
        return isMoveType && moveRange > 0 && moveCycle > 0;
    }

    public void PauseMove()
    {
        isPause = true;
    }

    public void ResumeMove()
    {
        isPause = false;
    }

    void Update()
    {
        if (isPause || !IsMoveTarget())
        {
            return;
        }
        moveTime += Time.deltaTime;
        // With a 4 s cycle, after 1 s the angle is π/2, so a horizontal target sits range units
        // right of its start.
        float angle = 2 * Mathf.PI * moveTime / moveCycle;
        Vector3 offset = new Vector3(Mathf.Sin(angle), 0, 0);
        if (moveType == TargetType.vertical)
        {
            offset = new Vector3(0, Mathf.Sin(angle), 0);
        }
        else if (moveType == TargetType.circle)
        {
            offset = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
        }
        target.localPosition = startPos + offset * moveRange;
    }
}
