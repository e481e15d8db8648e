/*
 * Moves the object round a centre set by SetCircle while keeping its z; the angle is in degrees
 * and advances each frame by speed times frame time.
 */
using UnityEngine;

public class CircleMovement : MonoBehaviour
{
    public float r;    // 运动轨迹半径   
    public float w;    // 当前角速度
    public float speed; // 速度     
    public Vector3 dotCircle;  // 圆心坐标

    private float x, y;     // 物体运动的位置   

    private bool isRun = false;

    void Start()
    {
        // Overrides the inspector values: starts at 120 degrees and lowers the angle by 120
        // degrees per second, so after one second it sits at dotCircle plus (r, 0).
        isRun = true;
        w = 120;
        speed = -120;
    }
    // 设置圆心
    public void SetCircle(Vector3 position)
    {
        dotCircle = position;
        // The radius is the 3D distance from the current position, z included.
        r = Vector3.Distance(transform.position, dotCircle);
    }
    void Update()
    {
        if (isRun)
        {
            w += speed * Time.deltaTime;
            //位置坐标实现运动
            x = Mathf.Cos(w * Mathf.PI / 180) * r;
            y = Mathf.Sin(w * Mathf.PI / 180) * r;
            transform.position = new Vector3(dotCircle.x + x, dotCircle.y + y, transform.position.z);
        }
    }

    public void Move()
    {
        isRun = true;
    }

    public void PauseMove()
    {
        isRun = false;
    }
}
