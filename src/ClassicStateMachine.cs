using UnityEngine;

// 经典模式状态机: runs ClassicControl's per-status step; the opening turn shows the player.
public class ClassicStateMachine : MonoBehaviour
{
    private ClassicControl classicControl;

    void Awake()
    {
        classicControl = GetComponent<ClassicControl>();
        classicControl.classicStateMachine = this;
    }

    public void StateUpdate()
    {
        if (classicControl.getShootStatus() == ShootStatus.selfDrawTurn)
        {
            classicControl.ShowPlayerTurn();
        }
        else
        {
            classicControl.StateProc();
        }
    }
}
