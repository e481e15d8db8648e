/*
 * Moves the object along the inherited spline from an elapsed time that Update advances by frame
 * time times speed. Pause and Resume stop and restart that clock, while Stop and Restore only skip
 * placing the object. MakeMove jumps to a given time at once.
 */
using UnityEngine;

public class AcherySpineAnimator : SplineAnimator
{
    private bool isStop = false;
    //是否计时
    private bool isTiming = true;

    /// <summary>
    /// Clears both flags so a reused animator counts and moves again; the elapsed time is left as
    /// it is.
    /// </summary>
    public void InitParam()
    {
        isStop = false;
        isTiming = true;
    }

    private void Update()
    {
        if (!isTiming)
        {
            return;
        }

        // Time keeps advancing while stopped, so Restore resumes at the point the spline would
        // have reached, not where it stopped. Pause freezes the time itself.
        passedTime += Time.deltaTime * speed;

        //StopSpine
        if (isStop)
        {
            return;
        }

        float normalizedTime = WrapValue(passedTime + this.offSet, 0f, 1f, this.wrapMode);

        transform.position = spline.GetPositionOnSpline(normalizedTime);
        transform.rotation = spline.GetOrientationOnSpline(normalizedTime);
    }

    public void Stop()
    {
        isStop = true;
    }

    public void Restore()
    {
        isStop = false;
    }

    public bool IsStop()
    {
        return isStop;
    }

    public void Pause()
    {
        this.isTiming = false;
    }

    public void Resume()
    {
        this.isTiming = true;
    }

    /// <summary>
    /// Sets the clock and places the object right away, whatever the flags; while isTiming is on,
    /// Update keeps advancing from this time.
    /// </summary>
    public void MakeMove(float curPassTime)
    {
        this.passedTime = curPassTime;
        float normalizedTime = WrapValue(passedTime + this.offSet, 0f, 1f, this.wrapMode);

        transform.position = spline.GetPositionOnSpline(normalizedTime);
        transform.rotation = spline.GetOrientationOnSpline(normalizedTime);
    }
}
